// The game's two scenes as the Unity project holds them, built in code from the game's own
// components. Art is a blank placeholder: an object with a box collider and a MeshRenderer.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Effects;

public static class Scenes
{
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.position = (parent != null ? parent.position : Vector3.zero) + new Vector3(x, y, z);
        return g;
    }

    static T Ui<T>(string name, Transform parent, float x = 640, float y = 360, float w = 160, float h = 60) where T : Component
    {
        GameObject g = Obj(name, parent, x, y);
        g.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        return g.AddComponent<T>();
    }

    static void Btn(string name, Transform parent, UnityAction onClick) => Ui<Button>(name, parent).onClick.AddListener(onClick);

    static GameObject Box(string name, Transform parent, Vector3 size, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = Obj(name, parent, x, y, z);
        g.AddComponent<BoxCollider>().size = size;
        g.AddComponent<MeshRenderer>();
        return g;
    }

    // Scene 0: the garage stand with its tanks, the garage panel and the level panel.
    public static void Menu()
    {
        GameObject stand = Obj("Garage");
        var garage = stand.AddComponent<GarageScript>();
        garage.tanks = new Transform[3];
        for (int i = 0; i < 3; i++)
            garage.tanks[i] = Host.Prefab(Box("Tank" + i, null, new Vector3(3, 2, 4))).transform;
        var menu = stand.AddComponent<MainMenuGarage>();

        menu.garage_gui = Obj("GaragePanel").transform;
        Ui<Text>("Balance", menu.garage_gui).gameObject.AddComponent<Balance>();
        Ui<Text>("TankPrice", menu.garage_gui);
        Btn("BayTank", menu.garage_gui, garage.Bay);
        Btn("GarageOk", menu.garage_gui, menu.OnLevel);
        Btn("Next", menu.garage_gui, garage.Next);
        Btn("Before", menu.garage_gui, garage.Before);

        menu.level_gui = Obj("LevelPanel").transform;
        var count = Ui<Text>("EnemyCount", menu.level_gui).gameObject.AddComponent<EnemyCount>();
        Btn("Up", menu.level_gui, count.Up);
        Btn("Down", menu.level_gui, count.Down);
        Ui<Text>("Bonus", menu.level_gui).gameObject.AddComponent<ShowBonuce>();
        Ui<Text>("Penalty", menu.level_gui).gameObject.AddComponent<ShowAntiBonuce>();
        Btn("Start", menu.level_gui, menu.OnBattle);
        Btn("Back", menu.level_gui, menu.OnGarage);
        menu.level_gui.gameObject.SetActive(false);
    }

    // A tank prefab: hull, turret with the gun, fire, dust and a camera behind and above.
    static Transform Tank(string name, int cmd, float speed, Transform shell)
    {
        GameObject root = Host.Prefab(Obj(name));
        var tc = root.AddComponent<TankController>();
        tc.patron = shell;
        tc.cmd = cmd;
        tc.speed = speed;
        root.AddComponent<Rigidbody>().useGravity = false;
        var hull = root.AddComponent<BoxCollider>();
        hull.center = new Vector3(0, 1, 0);
        hull.size = new Vector3(3, 2, 4);
        root.AddComponent<TankUserController>().enabled = cmd == 0;
        if (cmd != 0) root.AddComponent<TankAIController>();
        root.AddComponent<MeshRenderer>();
        GameObject bashnia = Obj("Bashnia", root.transform, 0, 1.5f);
        bashnia.AddComponent<BashniaController>();
        bashnia.AddComponent<MeshRenderer>();
        GameObject gun = Obj("Gun", bashnia.transform, 0, -0.3f, 1);
        gun.AddComponent<GunController>().patron = shell;
        gun.AddComponent<MeshRenderer>();
        Obj("Fire", root.transform, 0, 1).AddComponent<ParticleSystemMultiplier>();
        GameObject dust = Obj("Dust", root.transform, 0, 0, -2);
        dust.AddComponent<ParticleSystem>();
        dust.AddComponent<DustController>();
        GameObject cam = Obj("Camera", root.transform, 0, 3, -8);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraController>();
        return root.transform;
    }

    static Transform Panel(string name, string title, GameMenu menu)
    {
        Transform panel = Obj(name).transform;
        Ui<Text>(name + "Title", panel).text = title;
        Ui<Text>(name + "Balance", panel).gameObject.AddComponent<Balance>();
        Btn("ToMenu", panel, menu.OnMenu);
        panel.gameObject.SetActive(false);
        return panel;
    }

    // Scene 1: the terrain with a steep ramp behind the start, the player's tank, the enemies
    // ahead, the crosshair, the controls and the end panels.
    public static void Battle()
    {
        int terrain = LayerMask.NameToLayer("Terrain");
        Box("Terrain", null, new Vector3(1000, 1, 1000), 0, -0.5f).layer = terrain;
        GameObject ramp = Box("Ramp", null, new Vector3(40, 1, 30), 0, 5.8f, -23.3f);
        ramp.transform.rotation = Quaternion.Euler(65, 0, 0);
        ramp.layer = terrain;

        GameObject shell = Host.Prefab(Obj("Snariad"));
        var life = shell.AddComponent<SnariadLife>();
        life.exploStart = Host.Prefab(Obj("ExploStart")).transform;
        life.exploFinal = Host.Prefab(Obj("ExploFinal")).transform;
        shell.AddComponent<Rigidbody>().useGravity = false;
        shell.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);

        Obj("MyTankResp").AddComponent<MyTankResp>().prefs = new[]
        {
            Tank("Tank0", 0, 5, shell.transform), Tank("Tank1", 0, 6, shell.transform), Tank("Tank2", 0, 7, shell.transform)
        };
        var enemies = Obj("TankResp", null, 0, 0, 80).AddComponent<TankResp>();
        enemies.cmd = 1;
        enemies.tank_prefs = new[] { Tank("Enemy", 1, 5, shell.transform) };

        Ui<Image>("Pricel", null, 640, 360, 40, 40).gameObject.AddComponent<PricelController>();
        Ui<Image>("Center", null, 0, 0, 8, 8).gameObject.AddComponent<ImgeOnCenter>();
        Ui<Button>("FireBtn", null, 1180, 120, 120, 120);
        var pad = Obj("GamePad").AddComponent<DZVirtGamePad>();
        pad.aBtnDown = () => MonoBehaviour.print("gamepad: A down");
        pad.aBtnUp = () => MonoBehaviour.print("gamepad: A up");
        pad.bBtnClick = () => MonoBehaviour.print("gamepad: B");
        pad.xBtnClick = () => MonoBehaviour.print("gamepad: X");
        Ui<UIJoistick>("Joistick", pad.transform, 160, 160, 240, 240);
        Ui<UITouchPad>("TouchPad", pad.transform, 960, 360, 640, 720);
        Ui<Text>("DebugJoyStick", null).gameObject.AddComponent<DebugJoyStick>();

        var end = Obj("GameMenu").AddComponent<GameMenu>();
        end.win_gui = Panel("WinPanel", "Victory", end);
        end.lose_gui = Panel("LosePanel", "Defeat", end);
    }
}
