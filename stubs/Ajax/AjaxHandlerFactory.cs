// Stand-in for the Ajax.NET library (namespace Ajax), written from its callers: the handler behind ~/ajax/*.ashx
// (registered in web.config). POST ~/ajax/<class>.ashx?method=<name> with the arguments as a JSON array in the body
// (one folder down, as the pages' "../TempPhotos" paths in Server.MapPath expect):
// it makes an instance of the class (page, user control or plain class), calls the [AjaxMethod] method of that
// name and argument count with the arguments converted to its parameter types, with session state as the
// attribute says, and answers {"value": ..., "error": null}, or the innermost exception's message as error.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.UI;

namespace Ajax
{
    public class AjaxHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            AjaxHandler handler;
            try
            {
                string typeName = Path.GetFileNameWithoutExtension(context.Request.FilePath), name = context.Request.QueryString["method"];
                object[] args = (object[])AjaxHandler.Json().DeserializeObject(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd()) ?? new object[0];
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName, false)).FirstOrDefault(t => t != null);
                MethodInfo method = type == null ? null : type.GetMethods().FirstOrDefault(m => m.Name == name
                    && m.GetParameters().Length == args.Length && m.IsDefined(typeof(AjaxMethodAttribute), true));
                if (method == null)
                    throw new MissingMethodException(typeName, name);
                switch (((AjaxMethodAttribute)method.GetCustomAttributes(typeof(AjaxMethodAttribute), true)[0]).SessionState)
                {
                    case HttpSessionStateRequirement.ReadWrite: handler = new SessionAjaxHandler(); break;
                    case HttpSessionStateRequirement.Read: handler = new ReadOnlySessionAjaxHandler(); break;
                    default: handler = new AjaxHandler(); break;
                }
                handler.Method = method;
                handler.Args = args;
            }
            catch (Exception e)
            {
                handler = new AjaxHandler { Error = e };
            }
            return handler;
        }

        public void ReleaseHandler(IHttpHandler handler) { }
    }

    public class AjaxHandler : IHttpHandler
    {
        public MethodInfo Method;
        public object[] Args;
        public Exception Error;

        public bool IsReusable { get { return false; } }

        public static JavaScriptSerializer Json() { return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }; }

        public void ProcessRequest(HttpContext context)
        {
            object value = null;
            string error = null;
            try
            {
                if (Error != null)
                    throw Error;
                object[] values = Method.GetParameters().Select((p, i) => Convert(Args[i], p.ParameterType)).ToArray();
                object target = Method.IsStatic ? null : Activator.CreateInstance(Method.ReflectedType);
                // Mono's Page reads Request and Response from fields that its life cycle sets; a user control asks its Page.
                Page page = target as Page ?? (target is UserControl ? new Page() : null);
                if (page != null)
                    typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { context });
                if (target is UserControl)
                    ((UserControl)target).Page = page;
                value = Plain(Method.Invoke(target, values));
            }
            catch (Exception e)
            {
                while (e.InnerException != null)
                    e = e.InnerException;
                value = null;
                error = e.Message;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(Json().Serialize(new Dictionary<string, object> { { "value", value }, { "error", error } }));
        }

        static object Convert(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsArray)
            {
                object[] items = (object[])value;
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(Convert(items[i], type.GetElementType()), i);
                return array;
            }
            DateTime date;
            if (type == typeof(DateTime) && value is string
                && DateTime.TryParseExact((string)value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        // A DataTable goes as an array of rows (column name -> value), a DataSet as an array of such tables.
        static object Plain(object value)
        {
            if (value is DataSet)
                return ((DataSet)value).Tables.Cast<DataTable>().Select(t => Plain(t)).ToArray();
            if (value is DataTable)
                return ((DataTable)value).Rows.Cast<DataRow>().Select(r => ((DataTable)value).Columns.Cast<DataColumn>()
                    .ToDictionary(c => c.ColumnName, c => r.IsNull(c) ? null : r[c])).ToArray();
            return value;
        }
    }

    public class SessionAjaxHandler : AjaxHandler, IRequiresSessionState { }

    public class ReadOnlySessionAjaxHandler : AjaxHandler, IReadOnlySessionState { }
}
