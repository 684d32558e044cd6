using System;

namespace CalroLio.Bradarex.Library.Exceptions
{
    public class BradarexException : Exception
    {
        public BradarexException(string message) : base(message)
        {
        }

        public BradarexException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// For a case the code does not handle yet, such as an unknown question type.
        /// </summary>
        public static BradarexException NotImplemented(string what)
        {
            return new BradarexException($"'{what}' is not implemented.");
        }
    }
}
