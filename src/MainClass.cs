/*
 * Runs an embedded script program. A static constructor loads library assemblies stored as byte
 * arrays in the resource set and caches them by full name, and an AssemblyResolve handler serves
 * further requests from that cache or from the resources. Main sets up Windows Forms rendering,
 * then RunCode registers the cached libraries as standard plugins and hands the embedded script
 * sources to a script engine. The static constructor runs before Main, so the cache is filled
 * before any Produire type is used.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;

using Produire;
using Produire.TypeModel;
using Produire.Parser;

class MainClass {
    /// <summary>
    /// Maps assembly names to loaded assemblies. RunCode replaces it with the dictionary returned
    /// by PluginManager.GetResourceAssemblies.
    /// </summary>
    public static Dictionary <string, Assembly> list = new Dictionary <string, Assembly> ();
    static ResourceManager rm = new ResourceManager ("sapichecker.PApplication", typeof (MainClass).Assembly);
        
    /// <summary>
    /// Returns the cached assembly when present; otherwise it loads the resource whose name equals
    /// the requested name. A missing resource or unloadable bytes throws inside the try, so result
    /// stays null and the request counts as unresolved.
    /// </summary>
    static Assembly Resolve(object sender, ResolveEventArgs args) {
        string name = args.Name;
        Assembly result;
        if(!list.TryGetValue(name, out result)) {
            try {
                result = Assembly.Load ((byte[])rm.GetObject (name));
                // Caching under both the requested name and the full name lets later requests
                // match either spelling.
                list [name] = list [result.FullName] = result;
            } catch { }                
        }
        return result;
    }
    static MainClass () {
        // The handler is hooked first so that dependencies of the assemblies loaded below can also
        // be resolved from resources.
        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler (Resolve);                
        Assembly assembly = Assembly.Load ((byte[])rm.GetObject ("utopiatHost"));
        list [assembly.FullName] = assembly;        
        assembly = Assembly.Load ((byte[])rm.GetObject ("utopiatControl"));
        list [assembly.FullName] = assembly;        
        assembly = Assembly.Load ((byte[])rm.GetObject ("ProduireCore"));
        list [assembly.FullName] = assembly;        
        assembly = Assembly.Load ((byte[])rm.GetObject ("Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [assembly.FullName] = assembly;        
        assembly = Assembly.Load ((byte[])rm.GetObject ("Produire.Network, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [assembly.FullName] = assembly;        
        assembly = Assembly.Load ((byte[])rm.GetObject ("Produire.Crypto, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [assembly.FullName] = assembly;        
        assembly = Assembly.Load ((byte[])rm.GetObject ("Produire.Speech, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"));
        list [assembly.FullName] = assembly;        
        assembly = Assembly.Load ((byte[])rm.GetObject ("Produire.File, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
        list [assembly.FullName] = assembly;        
    }
    [STAThread]
    public static void Main (string[] args) {
        System.Windows.Forms.Application.EnableVisualStyles ();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault (false);            
        new MainClass ().RunCode (args);
    }
    internal void RunCode (string[] parameters) {
        list = PluginManager.GetResourceAssemblies (list);
        // From here on, assembly requests no longer consult this cache.
        AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler (Resolve);	
        PluginManager.LoadBaseLibrary ();
        PluginManager manager = new PluginManager ();
        // Each literal must be a key in the dictionary returned above; otherwise the indexer
        // throws KeyNotFoundException.
        manager.LoadAsStandard (list ["Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"Produire.WinControl.dll");
        manager.LoadAsStandard (list ["Produire.Network, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"Produire.Network.dll");
        manager.LoadAsStandard (list ["Produire.Crypto, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"Produire.Crypto.dll");
        manager.LoadAsStandard (list ["Produire.Speech, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"],"sapi.dll");
        manager.LoadAsStandard (list ["Produire.File, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"],"Produire.File.dll");

        Assembly assm = Assembly.GetEntryAssembly();
        ScriptEngine se = new ScriptEngine ();
        se.ApplicationArguments = parameters;
        se.SetDreamer ();
        // The five script sources are read from the entry assembly's resources into one unit,
        // which then runs with the plugin manager set up above.
        SourceUnit unit = SourceUnit.Load (assm, "sapichecker", new string[]{"sapichecker.rdrx","sapichecker1.rdrx","sapichecker2.rdrx","sapichecker3.rdrx","sapichecker4.rdrx"});
        se.Run (unit,manager);
    }
}
