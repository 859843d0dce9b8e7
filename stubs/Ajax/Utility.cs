// Stand-in for the Ajax.NET library (namespace Ajax), written from its callers: RegisterTypeForAjax adds to
// the current page a script object named after the type, with one function per [AjaxMethod] method.
// X.M(a, b, callback) posts to ~/ajax/<type>.ashx and calls back with {value, error}; X.M(a, b) waits and returns it.
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;

namespace Ajax
{
    public static class Utility
    {
        const string Core = @"
function __ajaxInvoke(url, method, args) {
    args = Array.prototype.slice.call(args);
    var callback = args.length > 0 && typeof args[args.length - 1] == 'function' ? args.pop() : null;
    var xhr = new XMLHttpRequest();
    xhr.open('POST', url + '?method=' + encodeURIComponent(method), callback != null);
    xhr.setRequestHeader('Content-Type', 'text/plain; charset=utf-8');
    var response = function () {
        try { return JSON.parse(xhr.responseText); }
        catch (e) { return { value: null, error: xhr.status + ' ' + xhr.statusText }; }
    };
    if (callback != null)
        xhr.onreadystatechange = function () { if (xhr.readyState == 4) callback(response()); };
    xhr.send(JSON.stringify(args));
    return callback != null ? null : response();
}
";

        public static void RegisterTypeForAjax(Type type)
        {
            Page page = HttpContext.Current.Handler as Page;
            if (page == null)
                return;
            string url = VirtualPathUtility.ToAbsolute("~/ajax/" + type.FullName + ".ashx");
            var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true)).Select(m => m.Name).Distinct()
                .Select(m => m + ": function () { return __ajaxInvoke('" + url + "', '" + m + "', arguments); }");
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), "core", Core, true);
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), type.FullName,
                "var " + type.Name + " = {\n    " + string.Join(",\n    ", methods) + "\n};\n", true);
        }
    }
}
