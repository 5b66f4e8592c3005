// Stand-in for the compiler step that packs the engine and its libraries into the program's
// resources: Pack OUT.resources NAME FILE [NAME FILE]... writes one byte[] entry per pair.
using System.IO;
using System.Resources;

class Pack {
    static void Main (string[] args) {
        using (ResourceWriter writer = new ResourceWriter (args [0])) {
            for (int i = 1; i + 1 < args.Length; i += 2)
                writer.AddResource (args [i], File.ReadAllBytes (args [i + 1]));
        }
    }
}
