/*
 * Reads the single name attached to a class through NameAttribute and returns a fixed placeholder
 * when the class has none; defining TRACE keeps the null check in GetName compiled.
 */
#define TRACE
using System;
using System.Diagnostics;

namespace GrapeCity.Competition.Maze {
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false,
        Inherited = false)]
    public class NameAttribute : System.Attribute {
        private readonly string m_name;
        public NameAttribute(string name) {
            m_name = name;
        }
        public string Name {
            get { return m_name; }
        }

        public static string GetName(System.Type type) {
            Trace.Assert(type != null);
            object[] attributes = type.GetCustomAttributes(typeof(NameAttribute), false);
            // Only one NameAttribute is allowed per class, so the first entry is the whole answer.
            if (attributes != null && attributes.Length > 0 && attributes[0] is NameAttribute) {
                return ((NameAttribute) attributes[0]).Name;
            }
            return "Undefined Name";
        }
    }
}
