// The engine's import of the game's scenes, prefabs and art: "Sence_Menu", the battle scene and
// "guide", the window and ship prefabs, and blank placeholder textures and audio clips.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SQLite;
using UnityEngine;

public static class Scenes
{
    public const string Menu = "Sence_Menu";
    public const string Battle = "Sence_Battle";
    public const string Guide = "guide";
    private static byte[] s_database;

    public static void Register()
    {
        // The guide scene is built exactly like the battle scene.
        Engine.scenes[Menu] = BuildMenu;
        Engine.scenes[Battle] = BuildBattle;
        Engine.scenes[Guide] = BuildBattle;
        // Every Resources load goes through Load.
        Engine.assets = Load;
    }

    private static void BuildMenu()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        MainLogic logic = camera.AddComponent<MainLogic>();
        camera.AddComponent<CheckQuit>();
        GameObject ui = UiRoot();
        // Two levels up from "UI" is the "UI Root" object.
        ui.transform.parent.parent.gameObject.AddComponent<CheckScreen>();
        logic.m_debug = Child(ui, "m_debug").AddComponent<UILabel>();
        // The whole database file goes to the game as a text asset's bytes.
        logic.m_data = new TextAsset(Database());
        new GameObject("ShipList");
        var avatar = new GameObject("Avatar");
        // The child must keep this name: Host.Turn finds the avatar model by it.
        avatar.AddComponent<AvatarRect>().AvatarName = "AvatarModel";
        Child(avatar, "AvatarModel");
        var background = new GameObject("Background");
        background.AddComponent<MeshRenderer>().material = new Material();
        background.AddComponent<BackGroundNpc>().m_list = new[] { new Texture2D { name = "sea1" }, new Texture2D { name = "sea2" }, new Texture2D { name = "sea3" } };
        // Named so that Host's report command finds it with GameObject.Find.
        new GameObject("HttpManager").AddComponent<HttpManager>().strDomain = "http://127.0.0.1";
    }

    private static void BuildBattle()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        Skybox sky = camera.AddComponent<Skybox>();
        camera.AddComponent<CheckQuit>();
        GameObject ui = UiRoot();
        UIPlayWindow hud = Child(ui, "UIPlayWindow").AddComponent<UIPlayWindow>();
        hud.m_PlayerParent = new GameObject("Player");
        // The move script sits on the "Player" object, which is also the HUD's player parent.
        hud.m_logic = hud.m_PlayerParent.AddComponent<move>();
        hud.m_camerabox = sky;
        hud.m_SkyBox = new List<Material> { new Material { name = "day" }, new Material { name = "dusk" } };
        hud.m_spfire = Cooldown(Child(hud.gameObject, "fire"), "m_spfire");
        hud.FollowFireButton = Child(hud.gameObject, "FollowFireButton");
        hud.m_spfirefollow = Cooldown(hud.FollowFireButton, "m_spfirefollow");
        hud.mTorpedoButton = Child(hud.gameObject, "mTorpedoButton");
        hud.m_spfireTorpedo = Cooldown(hud.mTorpedoButton, "m_spfireTorpedo");
        hud.mTorpedoLabel = Child(hud.mTorpedoButton, "mTorpedoLabel").AddComponent<UILabel>();
        hud.mInvincibleButtom = Child(hud.gameObject, "mInvincibleButtom");
        hud.m_spfireInvincible = Cooldown(hud.mInvincibleButtom, "m_spfireInvincible");
        hud.mLabel = Child(hud.mInvincibleButtom, "mLabel").AddComponent<UILabel>();
        // Must follow the explicit assignments: Wire skips fields already set, and only fills the
        // rest, such as m_loading and m_map, which the next lines then use.
        Wire(hud);
        hud.m_loading.AddComponent<UILabel>().text = "Loading";
        hud.m_map.SetActive(false);
        GameObject map = Child(hud.m_map, "MapCamera");
        map.AddComponent<Camera>();
        UIViewport viewport = map.AddComponent<UIViewport>();
        // The viewport's source is the UI camera, the parent of "UI" as made by UiRoot.
        viewport.sourceCamera = ui.transform.parent.GetComponent<Camera>();
        viewport.topLeft = Child(hud.m_map, "topLeft").transform;
        viewport.topLeft.localPosition = new Vector3(0.5f, 0.9f, 0);
        viewport.bottomRight = Child(hud.m_map, "bottomRight").transform;
        viewport.bottomRight.localPosition = new Vector3(1.5f, 0.3f, 0);
    }

    /// <summary>The asset at a Resources path, made anew; null where the game has none.</summary>
    public static UnityEngine.Object Load(string path)
    {
        string name = Path.GetFileName(path);
        // Tested before the general Prefab/UI prefix, so the shop gets its full build.
        if (path == "Prefab/UI/UIShopWindow")
            return ShopWindow();
        if (path.StartsWith("Prefab/UI/"))
        {
            var window = new GameObject(name);
            if (name == "UIWinWindow")
                Wire(window.AddComponent<UIWinWindow>());
            else
                Child(window, "title").AddComponent<UILabel>().text = name;
            return window;
        }
        if (path.StartsWith("Prefab/Ship/"))
        {
            var ship = new GameObject(name);
            Child(ship, "Camera1").AddComponent<Camera>();
            Child(ship, "CameraPosition").transform.localPosition = new Vector3(0, 5, -20);
            Child(ship, "PlaneBirth");
            Child(ship, "FollowPao");
            return ship;
        }
        if (path.StartsWith("Textures/"))
            return new Texture2D { name = name };
        if (path.StartsWith("Audio/"))
            return new AudioClip { name = name };
        // Null for every other path, and for a path under none of these prefixes.
        return null;
    }

    private static GameObject ShopWindow()
    {
        var window = new GameObject("UIShopWindow");
        UIShopWindow shop = window.AddComponent<UIShopWindow>();
        GameObject scroll = Child(window, "scroll");
        scroll.AddComponent<UIScrollView>();
        shop.m_itemparent = Child(scroll, "grid");
        shop.m_itemparent.AddComponent<UIGrid>();
        // The item is a template and stays inactive, so it is not printed.
        GameObject item = shop.m_itemprefab = Child(window, "item");
        item.AddComponent<UITexture>();
        item.AddComponent<UIToggle>();
        Child(item, "label").AddComponent<UILabel>();
        Child(item, "lock").AddComponent<UISprite>();
        Child(item, "money").AddComponent<UILabel>();
        Child(item, "unlock").AddComponent<UILabel>();
        item.SetActive(false);
        string[] rows = { "armor", "speed", "damage", "reload" };
        for (int i = 1; i <= rows.Length; i++)
        {
            GameObject row = Child(window, i.ToString());
            // Reflection finds fields such as m_armorprice by name; each gets the row's price
            // label.
            Field(shop, "m_" + rows[i - 1] + "price").SetValue(shop, Child(row, "m_" + rows[i - 1] + "price").AddComponent<UILabel>());
            Child(row, "bt").AddComponent<Collider>();
            // Each cover is a sibling of the row's "bt", not its child, so Covered never counts it
            // against the upgrade button.
            GameObject cover = Child(row, "m_bg" + i);
            cover.AddComponent<UISprite>();
            Field(shop, cover.name).SetValue(shop, cover);
        }
        shop.m_a1 = Child(window, "m_a1");
        shop.m_a1.SetActive(false);
        // Called after the explicit assignments so that they are kept.
        Wire(shop);
        return window;
    }

    /// <summary>"UI Root/Camera/UI"; the camera is the UI's.</summary>
    private static GameObject UiRoot()
    {
        // Gives the path "UI Root/Camera/UI", the path that UIWindowOnce.Show searches for.
        GameObject camera = Child(new GameObject("UI Root"), "Camera");
        camera.AddComponent<Camera>();
        return Child(camera, "UI");
    }

    /// <summary>A cooldown sprite over a button: empty, and its collider off.</summary>
    private static UISprite Cooldown(GameObject button, string name)
    {
        GameObject cover = Child(button, name);
        // With its collider off, the cooldown does not count as covering the button until the game
        // turns it on.
        cover.AddComponent<Collider>().enabled = false;
        UISprite sprite = cover.AddComponent<UISprite>();
        // Starting empty means the sprite is printed (fill below 1) from the first frame.
        sprite.fillAmount = 0;
        return sprite;
    }

    /// <summary>Gives each public object or widget field still empty a child named after it.</summary>
    private static void Wire(MonoBehaviour script)
    {
        // Public instance fields only; private fields stay unset.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(script) != null)
                continue;
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Child(script.gameObject, field.Name));
            else if (field.FieldType.IsSubclassOf(typeof(Component)))
            {
                GameObject child = Child(script.gameObject, field.Name);
                if (field.FieldType == typeof(TweenAlpha))
                    child.AddComponent<UISprite>().alpha = 0;
                field.SetValue(script, child.AddComponent(field.FieldType));
            }
        }
    }

    /// <summary>
    /// Null when there is no public instance field of that name.
    /// </summary>
    private static FieldInfo Field(object script, string name) => script.GetType().GetField(name);

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>The bytes of the game database that src/run.sql makes.</summary>
    private static byte[] Database()
    {
        // Built once per process and reused on every menu build.
        if (s_database == null)
        {
            string file = Path.GetTempFileName();
            using (var db = new SQLiteConnection(file))
                if (SQLitePCL.raw.sqlite3_exec(db.Handle, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "run.sql"))) != 0)
                    throw new InvalidDataException(SQLitePCL.raw.sqlite3_errmsg(db.Handle).utf8_to_string());
            // Read only after the using block has closed the connection.
            s_database = File.ReadAllBytes(file);
            File.Delete(file);
        }
        return s_database;
    }
}
