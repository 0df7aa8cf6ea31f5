using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.IAP;
using Xunit;

// The engine's state is static: tests run one at a time, each on an empty scene and PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        // Reset comes first. The field cleared next is private and static, so only reflection
        // reaches it. If it is renamed, GetField gives null and every test fails here.
        Host.Reset();
        // A new run of the game: the store is not yet initialized.
        typeof(vg_IAPManagers).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static GameObject Find(string name) { return Host.Find(name); }

    protected static bool Active(string name) { return Find(name).activeInHierarchy; }

    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    protected static Collider Collider(string name) { return Find(name).GetComponent<Collider>(); }

    /// <summary>
    /// Every input helper runs one frame of zero time afterwards, so checks that follow see what
    /// the input set off.
    /// </summary>
    protected static void Click(string name)
    {
        Host.Click(Find(name));
        Host.Frame(0);
    }

    /// <summary>
    /// Touch and Part start and end contact between two named colliders.
    /// </summary>
    protected static void Touch(string a, string b)
    {
        Host.Touch(Collider(a), Collider(b));
        Host.Frame(0);
    }

    protected static void Part(string a, string b)
    {
        Host.Part(Collider(a), Collider(b));
        Host.Frame(0);
    }
}
