// Stand-in for the script engine's core library ProduireCore.dll, outside code that can't be had:
// only the members that src/MainClass.cs calls. It does not interpret the script: Run prints the
// unit's text, the registered libraries and the arguments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Produire.Parser;
using Produire.TypeModel;

namespace Produire {
    public class ScriptEngine {
        public string[] ApplicationArguments;

        public void SetDreamer () {
        }

        public void Run (SourceUnit unit, PluginManager manager) {
            Console.Write (unit.Text);
            foreach (KeyValuePair <string, Assembly> library in manager.Libraries)
                Console.WriteLine ("{0}: {1}", library.Key, library.Value.GetName ().Name);
            Console.WriteLine (string.Join (" ", ApplicationArguments));
        }
    }
}

namespace Produire.TypeModel {
    public class PluginManager {
        internal List <KeyValuePair <string, Assembly>> Libraries = new List <KeyValuePair <string, Assembly>> ();

        // The names asked for carry a signing key that no stand-in can carry, so the new list
        // matches names without their PublicKeyToken part; of names that differ only there, the last wins.
        public static Dictionary <string, Assembly> GetResourceAssemblies (Dictionary <string, Assembly> list) {
            Dictionary <string, Assembly> merged = new Dictionary <string, Assembly> (new NameWithoutToken ());
            foreach (KeyValuePair <string, Assembly> entry in list)
                merged [entry.Key] = entry.Value;
            return merged;
        }

        public static void LoadBaseLibrary () {
        }

        public void LoadAsStandard (Assembly assembly, string fileName) {
            Libraries.Add (new KeyValuePair <string, Assembly> (fileName, assembly));
        }
    }

    class NameWithoutToken : IEqualityComparer <string> {
        static string Strip (string name) {
            return Regex.Replace (name, @",\s*PublicKeyToken=[^,]*", "");
        }

        public bool Equals (string a, string b) {
            return Strip (a) == Strip (b);
        }

        public int GetHashCode (string name) {
            return Strip (name).GetHashCode ();
        }
    }
}

namespace Produire.Parser {
    public class SourceUnit {
        internal string Text = "";

        // Reads each part as a manifest resource of the assembly, in the order given.
        public static SourceUnit Load (Assembly assembly, string name, string[] parts) {
            SourceUnit unit = new SourceUnit ();
            foreach (string part in parts)
                using (StreamReader reader = new StreamReader (assembly.GetManifestResourceStream (part)))
                    unit.Text += reader.ReadToEnd ();
            return unit;
        }
    }
}
