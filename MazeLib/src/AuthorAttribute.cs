/*
 * Collects the author names attached to a class and joins them into one display string, or returns
 * a fixed text when there are none; defining TRACE here keeps the Trace.Assert check compiled in.
 */
#define TRACE
using System;
using System.Diagnostics;
using System.Text;

namespace GrapeCity.Competition.Maze {
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class AuthorAttribute : System.Attribute {
        private readonly string m_author;
        public AuthorAttribute(string author) {
            m_author = author;
        }
        public string Author {
            get { return m_author; }
        }

        /// <summary>
        /// Joins the authors in the order reflection returns them, with "; " between them, so two
        /// attributes "A" and "B" give "A; B".
        /// </summary>
        public static string GetName(System.Type type) {
            Trace.Assert(type != null);
            object[] attributes = type.GetCustomAttributes(typeof(AuthorAttribute), false);
            if (attributes != null && attributes.Length > 0) {
                StringBuilder stringBuilder = new StringBuilder();
                bool first = true;
                foreach (object obj in attributes) {
                    AuthorAttribute a = obj as AuthorAttribute;
                    if (a != null) {
                        if (first) {
                            first = false;
                        } else {
                            stringBuilder.Append("; ");
                        }
                        stringBuilder.Append(a.Author);
                    }
                }
                    return stringBuilder.ToString();
            }

            // Reached only when the class carries no AuthorAttribute.
            return "Unknown Author";
        }
    }
}
