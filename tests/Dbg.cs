using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;
public class Dbg : GameTest
{
    readonly ITestOutputHelper o;
    public Dbg(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void D()
    {
        Load("Garage");
        Run("tap Garage OnRight", "tap Garage BuyCar");
        foreach (var b in Object.FindObjectsOfType<Button>())
        {
            string chain = "";
            for (Transform t = b.transform; t != null; t = t.parent) chain += t.name + t.localScale.x + "/";
            o.WriteLine(b.name + " " + b.enabled + " " + b.interactable + " " + chain + " calls " + string.Join(",", Engine.Calls(b.onClick).Select(c => c.target?.name + "." + c.method)));
        }
    }
}
