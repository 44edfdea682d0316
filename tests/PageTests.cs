/*
 * Integration tests that load Default.aspx over HTTP and post its form back, reading state out of
 * the returned HTML with regular expressions. Form scrapes the hidden fields, text boxes and
 * selected list items, and Post overlays the values a test sets and returns the next page. Each
 * test feeds every response into its next post. Rows and Inputs reduce a page to the grid lines
 * and box values the assertions compare, with amounts written using a decimal comma.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace webCalcVALVAREX.Tests;

// Drives Default.aspx as a browser does: each postback sends back the hidden state fields and every
// input and list of the form, plus the clicked button or the title box's auto-postback target.
public class PageTests(SiteFixture site) : IClassFixture<SiteFixture>
{
    /// <summary>
    /// Sent with a new txtValorTitulo value so the server handles the title box's change in that
    /// same postback.
    /// </summary>
    private static readonly (string, string) Title = ("__EVENTTARGET", "txtValorTitulo");
    /// <summary>
    /// Form does not scrape buttons, so a click exists only when its name and value are added to a
    /// post.
    /// </summary>
    private static readonly (string, string) Salvar = ("btnRecebimentoSalvar", "Salvar");

    // The values a browser would send for the page's form: hidden fields, text boxes and selected list items.
    private static Dictionary<string, string> Form(string page)
    {
        var form = new Dictionary<string, string>();
        // Attributes must appear in the order type, name, id, value. Values are HTML-decoded so
        // they go back as a browser would send them.
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        // The value attribute is optional and sits before name. When it is absent the group fails,
        // and an empty string is sent for the box.
        foreach (Match m in Regex.Matches(page, "<input type=\"text\"(?: value=\"([^\"]*)\")?[^>]*? name=\"(\\w+)\""))
            form[m.Groups[2].Value] = WebUtility.HtmlDecode(m.Groups[1].Value);
        // Singleline lets the match span lines up to the first closing tag. A list with no
        // selected option yields an empty string, since a failed match's group value is empty.
        foreach (Match m in Regex.Matches(page, "<select name=\"(\\w+)\".*?</select>", RegexOptions.Singleline))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(
                Regex.Match(m.Value, "<option selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value);
        return form;
    }

    private async Task<string> Post(string page, params (string Name, string Value)[] set)
    {
        var form = Form(page);
        // Overrides replace scraped values and also add keys the page lacks, such as a button or
        // the event target.
        foreach (var (name, value) in set) form[name] = value;
        var response = await site.Client.PostAsync("Default.aspx", new FormUrlEncodedContent(form));
        // Failing here keeps later regexes from reading an error page.
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    // The form's boxes and lists, without the hidden state fields.
    private static IEnumerable<KeyValuePair<string, string>> Inputs(string page) =>
        Form(page).Where(field => !field.Key.StartsWith("__"));

    // Each data row of the grid as "ITEM VALOR _25 _75 _PM", prefixed by "yellow " when so coloured.
    private static List<string> Rows(string page) =>
        Regex.Matches(page, "<tr( style=\"background-color:Yellow;\")?>\\s*<td>(.*?)</td>\\s*</tr>", RegexOptions.Singleline)
            .Select(m => (m.Groups[1].Success ? "yellow " : "") +
                string.Join(" ", Regex.Split(m.Groups[2].Value, "</td><td>").Skip(5).Select(WebUtility.HtmlDecode)).Trim())
            .ToList();

    private async Task<string> Open() => await site.Client.GetStringAsync("");

    [Fact]
    public async Task Open_ListsYearsAndShowsEmptyForm()
    {
        var response = await site.Client.GetAsync("");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var page = await response.Content.ReadAsStringAsync();

        var years = Regex.Matches(Regex.Match(page, "<select name=\"ddlRecTaxaAno\".*?</select>", RegexOptions.Singleline).Value,
            "<option[^>]*>([^<]*)</option>").Select(m => m.Groups[1].Value);
        // For current year N, Range(2000, N - 1999) yields 2000 through N, reversed so the newest
        // comes first after the blank option.
        var expected = new[] { "" }.Concat(Enumerable.Range(2000, DateTime.Now.Year - 1999).Reverse().Select(y => y.ToString()));
        Assert.Equal(expected, years);
        Assert.All(Inputs(page), field => Assert.Equal("", field.Value));
        Assert.DoesNotContain("<tr", page);
    }

    [Fact]
    public async Task TitleChange_SplitsInto25And75()
    {
        // The two parts add back to the title: 25 + 75,03 = 100,03.
        var page = await Post(await Open(), ("txtValorTitulo", "100,03"), Title);
        var form = Form(page);
        Assert.Equal(("25", "75,03"), (form["txt25Titulo"], form["txt75Titulo"]));

        // Each check posts from the same split page rather than chaining. Empty and unreadable
        // titles both give zero parts.
        form = Form(await Post(page, ("txtValorTitulo", ""), Title));
        Assert.Equal(("0", "0"), (form["txt25Titulo"], form["txt75Titulo"]));

        form = Form(await Post(page, ("txtValorTitulo", "abc"), Title));
        Assert.Equal(("0", "0"), (form["txt25Titulo"], form["txt75Titulo"]));
    }

    [Fact]
    public async Task Salvar_ListsReceiptWithYellowTotalAndClearsReceiptBoxes()
    {
        var page = await Post(await Open(), ("txtValorTitulo", "100,03"), Title);
        page = await Post(page, ("ddlRecTaxaDescricao", "ANUIDADE"), ("ddlRecTaxaAno", "2024"), ("ddlRecTaxaPessoa", "FÍSICA"),
            ("ddlRecTaxaDA", "SIM"), ("txtRecValor", "50,01"), ("txtRecMulta", "0,01"), ("txtRecJuros", "10,01"), Salvar);

        // Columns after the first five are ITEM VALOR 25 75 PM. TOTAL sums each column: 50,01 +
        // 0,01 + 10,01 = 60,03; 12,5 + 0 + 2,5 = 15,0; 37,51 + 0,01 + 7,51 = 45,03; and PM 1 + 1 +
        // 1 + 0 = 3.
        Assert.Equal(new[]
        {
            "VALOR 50,01 12,5 37,51 1", "MULTA 0,01 0 0,01 1", "JUROS 10,01 2,5 7,51 1", "CORRECAO 0 0 0 0",
            "yellow TOTAL 60,03 15,0 45,03 3",
        }, Rows(page));
        // The first four cells carry the chosen list values, with Í written as the entity &#205;
        // in the HTML.
        Assert.Contains("<td>ANUIDADE</td><td>2024</td><td>F&#205;SICA</td><td>SIM</td>", page);
        Assert.All(Inputs(page).Where(field => field.Key.StartsWith("txtRec") || field.Key.StartsWith("ddl")),
            field => Assert.Equal("", field.Value));

        // An amount that does not read as a number saves nothing and stays in its box.
        var rows = Rows(page);
        page = await Post(page, ("txtRecValor", "1,000.50"), Salvar);
        Assert.Equal(rows, Rows(page));
        Assert.Equal("1,000.50", Form(page)["txtRecValor"]);
    }

    [Fact]
    public async Task Calcular_MovesOddCentToFirstReceiptAndAddsGrandTotal()
    {
        var page = await Post(await Open(), ("txtValorTitulo", "0,04"), Title);
        page = await Post(page, ("txtRecValor", "0,02"), Salvar);
        page = await Post(page, ("txtRecValor", "0,02"), Salvar);
        var rows = Rows(await Post(page, ("btnCalcular", "Calcular")));

        // Each receipt takes five rows, four items and its total, so rows[5] is the second
        // receipt's VALOR. The 0,04 title splits into 0,01 and 0,03, and the 0,01 part lands on
        // the first receipt.
        Assert.Equal("VALOR 0,02 0,01 0,01 2", rows[0]);
        Assert.Equal("VALOR 0,02 0 0,02 1", rows[5]);
        Assert.Equal("0,04 0,01 0,03", rows[^1]);
    }

    [Fact]
    public async Task Calcular_GivesCentToReceiptWhoseItemsMissItsTotal()
    {
        var page = await Post(await Open(), ("txtValorTitulo", "0,04"), Title);
        page = await Post(page, ("txtRecValor", "0,01"), Salvar);
        page = await Post(page, ("txtRecValor", "0,02"), ("txtRecMulta", "0,02"), Salvar);
        var rows = Rows(await Post(page, ("btnCalcular", "Calcular")));

        // Here the second receipt gets the cent instead. rows[9] is its total: 0,02 + 0,02 = 0,04.
        Assert.Equal("VALOR 0,01 0 0,01 1", rows[0]);
        Assert.Equal("VALOR 0,02 0,01 0,01 2", rows[5]);
        Assert.Equal("yellow TOTAL 0,04 0,01 0,03 3", rows[9]);
    }

    [Fact]
    public async Task Limpar_EmptiesBoxesAndGrid()
    {
        var page = await Post(await Open(), ("txtValorTitulo", "100,03"), Title);
        page = await Post(page, ("txtRecValor", "50,01"), Salvar);
        // Juros typed but never saved must be cleared along with everything else.
        page = await Post(page, ("txtRecJuros", "1"), ("btnLimpar", "Limpar"));

        Assert.All(Inputs(page), field => Assert.Equal("", field.Value));
        Assert.DoesNotContain("<tr", page);
    }
}
