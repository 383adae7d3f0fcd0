// The scenes, built as the game's scripts look them up: names, tags, paths and public fields, with
// plain placeholder values and no art.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// All three levels share Level and differ only by the map number passed in.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("menu", Menu);
        Host.AddScene("map", Map);
        Host.AddScene("level1", () => Level(1));
        Host.AddScene("level2", () => Level(2));
        Host.AddScene("level3", () => Level(3));
    }

    /// <summary>
    /// The parent is set first and the position after it, so the position is in world space, not an
    /// offset from the parent.
    /// </summary>
    static GameObject Obj(string name, Transform parent, Vector3 position, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        g.transform.parent = parent;
        g.transform.position = position;
        return g;
    }

    /// <summary>
    /// Without a position, a child starts at its parent's world position and a root starts at the
    /// origin.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        return Obj(name, parent, parent == null ? Vector3.zero : parent.position, types);
    }

    static SpriteText Label(string name, Transform parent, string text)
    {
        SpriteText label = Obj(name, parent, typeof(SpriteText)).GetComponent<SpriteText>();
        label.Text = text;
        return label;
    }

    /// <summary>
    /// The name and the tag are both set to the given tag, so each camera can be found either way.
    /// </summary>
    static Camera Cam(string tag, Vector3 position, Quaternion rotation)
    {
        GameObject g = Obj(tag, null, position, typeof(Camera));
        g.tag = tag;
        g.transform.rotation = rotation;
        return g.GetComponent<Camera>();
    }

    /// <summary>
    /// The menu scene has one GUI camera, which MonsterHeadTry gets. Both tutorials wait at y = 10.
    /// The walking chicken runs 3 and idles 1 with its own Animation.
    /// </summary>
    static void Menu()
    {
        Camera gui = Cam("GUICamera", new Vector3(0, 0, -10), Quaternion.identity);
        MenuControl menu = Obj("MenuControl", null, typeof(MenuControl), typeof(PPYSocial)).GetComponent<MenuControl>();
        menu.tu1 = Obj("Tutorial1", null, new Vector3(0, 10, 0)).transform;
        menu.tu2 = Obj("Tutorial2", null, new Vector3(0, 10, 0)).transform;
        Obj("MonsterHead", null, typeof(MonsterHeadTry)).GetComponent<MonsterHeadTry>().GUICamera = gui;
        GameObject chicken = Obj("MenuChicken", null, typeof(Animation), typeof(PlayerWalk));
        PlayerWalk walk = chicken.GetComponent<PlayerWalk>();
        walk.animationTarget = chicken.GetComponent<Animation>();
        walk.runTime = 3;
        walk.idleTime = 1;
        Obj("Fps", null, typeof(ShowFps));
    }

    /// <summary>
    /// The three map labels sit at x = 14 on rows y = 3, 0 and -3. Nine rank toggles go under
    /// Ranks, and the banner with start, lock and score labels waits at y = 30.
    /// </summary>
    static void Map()
    {
        Cam("GUICamera", new Vector3(0, 0, -10), Quaternion.identity);
        GameObject map = Obj("MapSelect", null, typeof(AudioSource), typeof(MapSelect), typeof(ShopControl));
        MapSelect select = map.GetComponent<MapSelect>();
        Transform maps = Obj("Maps", null).transform;
        select.mapLable1 = Obj("map1", maps, new Vector3(14, 3, 0)).transform;
        select.mapLable2 = Obj("map2", maps, new Vector3(14, 0, 0)).transform;
        select.mapLable3 = Obj("map3", maps, new Vector3(14, -3, 0)).transform;
        select.ranksTr = Obj("Ranks", null).transform;
        select.rankBtn = new UIStateToggleBtn[9];
        for (int i = 0; i < 9; i++)
            select.rankBtn[i] = Obj("rank" + (i + 1), select.ranksTr, typeof(UIStateToggleBtn)).GetComponent<UIStateToggleBtn>();
        select.bannerTr = Obj("Banner", null, new Vector3(0, 30, 0)).transform;
        select.startButton = Obj("Start", select.bannerTr);
        select.suoButton = Obj("Lock", select.bannerTr);
        select.finalWave = Label("FinalWave", select.bannerTr, "");
        select.highestScore = Label("HighestScore", select.bannerTr, "");
        select.backGP = Obj("Background", null, typeof(UIStateToggleBtn)).GetComponent<UIStateToggleBtn>();
        select.backTextRen = Obj("Loading", select.backGP.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        select.autoAim = Obj("AutoAim", null, typeof(UIStateToggleBtn)).GetComponent<UIStateToggleBtn>();

        // The shop, dialog and rate panels start at x = 100. Only NoMoney is placed at z = 2.
        select.shopTr = Obj("Shop", null, new Vector3(100, 0, 0)).transform;
        select.dialogTr = Obj("Dialog", null, new Vector3(100, 0, 0)).transform;
        select.dialogNoMoneyTr = Obj("NoMoney", null, new Vector3(0, 0, 2)).transform;
        select.dialogRateGameTr = Obj("RateGame", null, new Vector3(100, 0, 0)).transform;
        select.totalGoldTx = Label("Gold", select.shopTr, "");
        select.heartIcon = new GameObject[5];
        for (int i = 0; i < 5; i++)
            select.heartIcon[i] = Obj("heart" + (i + 1), select.shopTr);

        Transform radios = Obj("Radios", select.shopTr).transform;
        // Each weapon gets a radio icon with a count label under it. Icons and counts share
        // indices with this names array.
        string[] weapons = { "Yellow", "BR", "Fire", "Wave", "Green", "Sandan" };
        GameObject[] icons = new GameObject[6];
        SpriteText[] counts = new SpriteText[6];
        for (int i = 0; i < 6; i++)
        {
            icons[i] = Obj(weapons[i], radios, typeof(UIRadioBtn));
            counts[i] = Label(weapons[i] + "Count", icons[i].transform, "");
        }
        select.YellowNumIcon = icons[0];
        select.BRNumIcon = icons[1];
        select.FireNumIcon = icons[2];
        select.WaveNumIcon = icons[3];
        select.GreenNumIcon = icons[4];
        select.SandanNumIcon = icons[5];
        select.BRNumTx = counts[1];
        select.FireNumTx = counts[2];
        select.WaveNumTx = counts[3];
        select.GreenNumTx = counts[4];
        select.SandanNumTx = counts[5];

        // There are sixteen items with three texts each, at 3i (price), 3i + 1 (amount) and 3i + 2
        // (name). Item 0 is the extra life. Items 1 to 15 are five weapons with three tiers, named
        // weapons[(i + 2) / 3]: item 5 is Fire, i % 3 = 2 gives "x6", at 1000.
        select.list = Obj("List", select.shopTr, typeof(UIScrollList)).GetComponent<UIScrollList>();
        select.list.sceneItems = new GameObject[16];
        UIListItem[] items = new UIListItem[16];
        SpriteText[] texts = new SpriteText[48];
        int[] prices = { 300, 600, 1000, 12000, 600, 1000, 12000, 800, 1400, 16000, 1000, 1800, 18000, 1200, 2200, 20000 };
        for (int i = 0; i < 16; i++)
        {
            select.list.sceneItems[i] = Obj("item" + i, select.list.transform, typeof(UIListItem));
            items[i] = select.list.sceneItems[i].GetComponent<UIListItem>();
            texts[3 * i] = Label("price" + i, items[i].transform, "$" + prices[i]);
            texts[3 * i + 1] = Label("times" + i, items[i].transform, i == 0 ? "+1 life" : (i % 3 == 0 ? "oo" : "x" + (i % 3 == 1 ? 3 : 6)));
            texts[3 * i + 2] = Label("name" + i, items[i].transform, i == 0 ? "life" : weapons[(i + 2) / 3]);
        }
        // Slices follow the text layout: fire items 4 to 6 own texts 12 to 20, that is 3 * 4
        // through 3 * 6 + 2.
        ShopControl shop = map.GetComponent<ShopControl>();
        shop.bloodItem = items[0];
        select.bloodPrice = texts[0];
        shop.bloodText = new SpriteText[] { texts[0], texts[1] };
        shop.blueredItem = Slice(items, 1, 3);
        shop.blueredText = Slice(texts, 3, 9);
        shop.fireItem = Slice(items, 4, 3);
        shop.fireText = Slice(texts, 12, 9);
        shop.waveItem = Slice(items, 7, 3);
        shop.waveText = Slice(texts, 21, 9);
        shop.greenItem = Slice(items, 10, 3);
        shop.greenText = Slice(texts, 30, 9);
        shop.sandanItem = Slice(items, 13, 3);
        shop.sandanText = Slice(texts, 39, 9);
        select.shopShow = shop;
    }

    /// <summary>
    /// Copies count elements from start into a new array; a range past the end makes Array.Copy
    /// throw.
    /// </summary>
    static T[] Slice<T>(T[] all, int start, int count)
    {
        T[] part = new T[count];
        Array.Copy(all, start, part, 0, count);
        return part;
    }
}
