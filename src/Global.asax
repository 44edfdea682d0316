<%@ Application Language="C#" Inherits="webCalcVALVAREX.Global" %>
