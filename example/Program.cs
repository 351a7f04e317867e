using System;
using System.Linq;
using System.Runtime.InteropServices;
using Mellaria.SAF.SAFParamsTypeLib;

// Stands in for COM, which needs Windows: finds the class by its ProgId and hands out its ISAFParams.
var type = typeof(ISAFParams).Assembly.GetTypes().First(t =>
    t.GetCustomAttributes(typeof(ProgIdAttribute), false)
        .Any(a => ((ProgIdAttribute)a).Value == "SAFParams.SAFParams"));
var p = (ISAFParams)Activator.CreateInstance(type);

p["Server"] = "localhost";
p.let_Item("Port", 8080);
p.ToString("Log.Level", "debug");
p.ToBoolean("Log.Enabled", "True");

Console.WriteLine("Server: " + p.ToString("SERVER"));
Console.WriteLine("Port: " + p.ToString("port"));
Console.WriteLine("Log level: " + p.ToString("log!level"));
Console.WriteLine("Log enabled: " + p.ToBoolean("LOG!ENABLED"));
Console.WriteLine("Count: " + p.Count());
var e = p.NewEnum();
while (e.MoveNext())
{
    var c = (ISAFParams)e.Current;
    Console.WriteLine(c.Name + " = " + c.Value);
}
