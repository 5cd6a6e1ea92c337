// The engine stand-in's rules that the game relies on.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class EngineProbe : MonoBehaviour
{
    public List<string> log = new List<string>();
    public GameObject target;
    public EngineProbe other;
    void Awake() { log.Add("Awake"); }
    void Start() { log.Add("Start"); }
    void Update() { log.Add("Update"); }
    void Secret(int n) { log.Add("Secret" + n); }
    IEnumerator Wait() { yield return new WaitForSeconds(2f); log.Add("Waited"); }
}

public class EngineTests
{
    public EngineTests() { Harness.Reset(); }

    [Fact]
    public void AwakeAndStartComeBeforeTheFirstUpdate()
    {
        EngineProbe p = new GameObject("probe").AddComponent<EngineProbe>();
        Assert.Equal(new[] { "Awake" }, p.log);
        Harness.Frames(2);
        Assert.Equal(new[] { "Awake", "Start", "Update", "Update" }, p.log);
    }

    [Fact]
    public void DestroyedObjectIsNullAfterTheFrame()
    {
        GameObject go = new GameObject("gone");
        Object.Destroy(go);
        Assert.True(go != null);
        Harness.Frames(1);
        Assert.True(go == null);
        Assert.False(go);
        Assert.Null(GameObject.Find("gone"));
    }

    [Fact]
    public void SendMessageReachesPrivateMethodWithArgument()
    {
        EngineProbe p = new GameObject("probe").AddComponent<EngineProbe>();
        Harness.Tap("probe", "Secret", 7);
        Assert.Contains("Secret7", p.log);
    }

    [Fact]
    public void WaitForSecondsFollowsTheGameClock()
    {
        EngineProbe p = new GameObject("probe").AddComponent<EngineProbe>();
        p.StartCoroutine("Wait");
        Harness.Seconds(1.9f);
        Assert.DoesNotContain("Waited", p.log);
        Harness.Seconds(0.2f);
        Assert.Contains("Waited", p.log);
    }

    [Fact]
    public void PrefabInstantiateRemapsInnerReferences()
    {
        string dir = Path.Combine(EngineSettings.PersistentDataPath, "res");
        Directory.CreateDirectory(Path.Combine(dir, "Pack"));
        File.WriteAllText(Path.Combine(dir, "Pack", "Probe.prefab"), "# a probe\nProbe: EngineProbe\n  .target = @Child\n  Child\n    .localPosition = (1, 2, 3)\n");
        string old = EngineSettings.ResourcesPath;
        EngineSettings.ResourcesPath = dir;
        try
        {
            GameObject prefab = (GameObject)Resources.Load("Pack/Probe", typeof(GameObject));
            Assert.False(prefab.activeSelf);
            EngineProbe p = ((GameObject)Object.Instantiate(prefab)).GetComponent<EngineProbe>();
            Assert.True(p.gameObject.activeSelf);
            Assert.Equal(p.transform.Find("Child").gameObject, p.target);
            Assert.Equal(new Vector3(1, 2, 3), p.target.transform.localPosition);
            Assert.Equal("other", p.other.name);
            Assert.Equal(p.transform, p.other.transform.parent);
            Assert.Equal(new[] { "Awake" }, p.log);
        }
        finally { EngineSettings.ResourcesPath = old; }
    }
}
