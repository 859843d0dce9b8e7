using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FeePayments.Tests;

/// <summary>A browser's session on the running site (test.sh sets FEE_URL and FEE_DB).</summary>
public class Site
{
    public static readonly string Url = Environment.GetEnvironmentVariable("FEE_URL") ?? "http://127.0.0.1:18080/";
    public static readonly string Db = Environment.GetEnvironmentVariable("FEE_DB") ?? "Host=127.0.0.1;Port=15432;Username=postgres;Database=feepayments_test";

    public readonly HttpClient Http = new(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true }) { BaseAddress = new Uri(Url) };

    public string Get(string path) => Http.GetStringAsync(path).Result;

    // Posts a WebForms page back with its hidden fields and the given fields.
    public string PostBack(string path, Dictionary<string, string> fields)
    {
        string page = Get(path);
        var form = new Dictionary<string, string>(fields);
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"\\1\" value=\"([^\"]*)\""))
            form.TryAdd(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value));
        var response = Http.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        return response.Content.ReadAsStringAsync().Result;
    }

    // A browser session logged in as the seed's fee clerk.
    public static Site Clerk()
    {
        var site = new Site();
        site.Login("clerk1", "clerk1pw");
        return site;
    }

    public string Login(string userCode, string password) => PostBack("Default.aspx", new()
    {
        ["ctl00$CapPlaceHolder$txtUserCode"] = userCode,
        ["ctl00$CapPlaceHolder$txtPassword"] = password,
        ["ctl00$CapPlaceHolder$btnLogin"] = "Login",
    });

    public static object Scalar(string sql)
    {
        using var con = new NpgsqlConnection(Db);
        con.Open();
        return new NpgsqlCommand(sql, con).ExecuteScalar();
    }

    // Calls a page's [AjaxMethod] as the page's script proxy does: POST ajax/<type>.ashx?method= with the arguments
    // as a JSON array, with this session's cookies. Returns the whole response {value, error}.
    public JsonElement AjaxResponse(string type, string method, params object[] args)
    {
        var body = new StringContent(JsonSerializer.Serialize(args), Encoding.UTF8, "text/plain");
        var response = Http.PostAsync($"ajax/{type}.ashx?method={Uri.EscapeDataString(method)}", body).Result;
        return JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
    }

    // The response's value (a string as it is, anything else as its JSON text); its error, if any, is thrown.
    public string Ajax(string type, string method, params object[] args)
    {
        var response = AjaxResponse(type, method, args);
        if (response.GetProperty("error").ValueKind != JsonValueKind.Null)
            throw new Exception(response.GetProperty("error").GetString());
        var value = response.GetProperty("value");
        return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
    }
}
