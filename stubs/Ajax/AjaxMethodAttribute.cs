// Stand-in for the Ajax.NET library (namespace Ajax), written from its callers: the attribute that marks
// a page's, user control's or class's method as callable from the browser, and its session requirement.
using System;

namespace Ajax
{
    public enum HttpSessionStateRequirement { None, Read, ReadWrite }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public readonly HttpSessionStateRequirement SessionState;

        public AjaxMethodAttribute() { }

        public AjaxMethodAttribute(HttpSessionStateRequirement sessionState) { SessionState = sessionState; }
    }
}
