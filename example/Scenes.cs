// The scenes the start registers (the tests use them too): the launch scene with its kept singletons, Menu2_ and Game.
using UnityEngine;

/// <summary>
/// Registers with EngineLoop one builder for each of three scenes. Launch adds the launch component
/// and creates the store and music objects, Menu2_ instantiates the UI controller prefab and the
/// part controllers, and Game adds the Battle component. Keep creates objects that outlive scene
/// loads.
/// </summary>
public static class Scenes
{
    public const string Launch = "Launch";

    // jp: the Japanese build's launch component; kuaiyong: the kuaiyong build's store object.
    public static void Register(bool jp, bool kuaiyong)
    {
        EngineLoop.RegisterScene(Launch, () =>
        {
            GameObject go = new GameObject("InstanceOnce");
            // Only one launch component is added, InstanceOnceJP when jp is set and InstanceOnceEN
            // otherwise.
            if (jp) go.AddComponent<InstanceOnceJP>(); else go.AddComponent<InstanceOnceEN>();
            Keep("BuyStone").AddComponent<BuyStone>();
            if (kuaiyong)
            {
                Device.NativeStore.Register(typeof(BuyStonekuaiyong).Assembly);
                Keep("BuyStonekuaiyong").AddComponent<BuyStonekuaiyong>();
            }
            GameObject music = Keep("Music");
            // The AudioSource comes before Music, whose Start sets this source's volume and loop
            // and plays it.
            music.AddComponent<AudioSource>();
            music.AddComponent<Music>();
        });
        EngineLoop.RegisterScene("Menu2_", () =>
        {
            Object.Instantiate(Resources.Load("Pack/SQYUIController"));
            new GameObject("Part_1").AddComponent<TALVENOPart1Controller>();
            new GameObject("Part_2").AddComponent<TALVENOPart2Controller>();
            new GameObject("Part_3").AddComponent<TALVENOPart3Controller>();
            new GameObject("Part_4").AddComponent<TALVENOPart4Controller>();
            new GameObject("Part_6").AddComponent<TALVENOPart6Controller>();
        });
        EngineLoop.RegisterScene("Game", () => new GameObject("Battle").AddComponent<Battle>());
    }

    static GameObject Keep(string name)
    {
        GameObject go = new GameObject(name);
        // Kept objects survive EmptyLoad.Load switching scenes, so BuyStone and Music last past
        // the launch scene.
        Object.DontDestroyOnLoad(go);
        return go;
    }
}
