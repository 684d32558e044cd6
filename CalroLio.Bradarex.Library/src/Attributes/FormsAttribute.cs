using System;

namespace CalroLio.Bradarex.Library.Attributes
{
    /// <summary>
    /// Names the server field types a form field view model stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FormsAttribute : Attribute
    {
        public string[] Types { get; }

        public FormsAttribute(params string[] types)
        {
            Types = types;
        }
    }
}
