/*
 * Tests the level editor scene over a per-test temporary copy of Resources, Scenes and
 * StreamingAssets, because saving writes into the asset folders. Helpers find controls by path
 * under the parent of the LevelMake object, type into input fields and fire their end-edit event,
 * and move, press and release the mouse over grid cells. The tests cover the palette's chosen
 * item, the 11 by 18 grid of cells, painting while the button is held, the six-row shift, and
 * saving to StreamingAssets/out. One test plays a saved level from the main menu after PlaySaved
 * repoints gdk_www.filepath at the copy; Dispose sets it back to the source assets before deleting
 * the copy.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.GDK;
using SDK.Scripts.App;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>
/// The level editor scene, opened by hand over a temporary copy of the game's assets (the editor writes files).
/// </summary>
public class EditorTests : IDisposable
{
    /// <summary>
    /// A new Guid per instance, and xUnit creates one instance per test, so each test gets its own
    /// folder.
    /// </summary>
    readonly string assets = Path.Combine(Path.GetTempPath(), "editor-tests-" + Guid.NewGuid().ToString("N"));

    public EditorTests()
    {
        foreach (string dir in new[] { "Resources", "Scenes", "StreamingAssets" })
            foreach (string file in Directory.GetFiles(Path.Combine(World.Src, dir), "*", SearchOption.AllDirectories))
            {
                // Files keep their path relative to World.Src, so paths such as
                // StreamingAssets/Level resolve in the copy as they do in the source.
                string to = Path.Combine(assets, Path.GetRelativePath(World.Src, file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
    }

    public void Dispose()
    {
        // PlaySaved pointed filepath at this copy; it is set back to the source assets before the
        // copy is removed.
        gdk_www.filepath = Path.Combine(World.Src, "StreamingAssets");
        Directory.Delete(assets, true);
    }

    void OpenEditor()
    {
        // The editor uses its own prefs file inside the copy, apart from the player.prefs that
        // PlaySaved starts with.
        Engine.Init(assets, Path.Combine(assets, "editor.prefs"));
        SceneManager.LoadScene("LevelMakeScene");
        Engine.Run(0.1f);
    }

    /// <summary>
    /// Every control path is resolved from LevelMake's parent, so "Fields/...", "Palette/..." and
    /// "Buttons/..." are siblings of LevelMake.
    /// </summary>
    static GameObject Obj(string path) { return GameObject.Find("LevelMake").transform.parent.Find(path).gameObject; }
    static void Click(string path) { Engine.Click(Obj(path)); Engine.Step(); }
    static LevelMake Editor() { return GameObject.Find("LevelMake").GetComponent<LevelMake>(); }
    /// <summary>
    /// Single throws when an ID is absent or appears twice, so every lookup also checks that the ID
    /// is unique.
    /// </summary>
    static itemMake Cell(int id) { return Editor().items.Single(c => c.ID == id); }

    /// <summary>The developer types into a field and leaves it.</summary>
    static void Type(string field, string text)
    {
        InputField input = Obj("Fields/" + field).GetComponent<InputField>();
        input.text = text;
        // Setting text does not raise onEndEdit, so the event is invoked explicitly to act as
        // leaving the field.
        input.onEndEdit.Invoke(text);
        Engine.Step();
    }

    static void Start(string level)
    {
        Type("LevelIn", level);
        // An empty level string is also used to start the editor with a blank grid.
        Click("Buttons/StartBtn");
    }

    /// <summary>
    /// The tests move the mouse to a cell's world position offset by (360, 640); a cell at world
    /// (0, 0) is pressed at screen (360, 640).
    /// </summary>
    static Vector3 ScreenPos(itemMake cell) { return cell.transform.position + new Vector3(360, 640, 0); }
    /// <summary>
    /// Press moves and then holds the button, Drag only moves, and Release lifts it; Paint is a
    /// press and release on one cell.
    /// </summary>
    static void Press(itemMake cell) { Engine.MouseMove(ScreenPos(cell)); Engine.MouseDown(); Engine.Step(); }
    static void Drag(itemMake cell) { Engine.MouseMove(ScreenPos(cell)); Engine.Step(); }
    static void Release() { Engine.MouseUp(); Engine.Step(); }
    static void Paint(itemMake cell) { Press(cell); Release(); }

    /// <summary>
    /// Gives null when the cell has no sprite, using Unity's object-to-bool test.
    /// </summary>
    static string Sprite(itemMake cell) { return cell.image.sprite ? cell.image.sprite.name : null; }

    static (int, int, int, bool) Saved(LevelData data, int id)
    {
        // Single fails the test if the saved Stage lacks this ID or lists it twice.
        DataItem d = data.Stage.Single(x => x.ID == id);
        return (d.type, d.typeID, d.num, d.bOpen);
    }

    [Fact]
    public void PaletteButtonsPickABrickAPickupOrAColourBrickWithItsNumberAndOpenState()
    {
        OpenEditor();
        chooseitem choose = Obj("Choose").GetComponent<chooseitem>();
        // A number typed before a palette pick is carried into the chosen item, and typing again
        // afterwards updates it.
        Type("Num", "5");
        Click("Palette/Brick3");
        Assert.Equal((1, 3, 5), (choose.item.type, choose.item.ID, choose.item.num));
        Assert.Equal("brick_3", choose.image.sprite.name);
        Type("Num", "8");
        Assert.Equal(8, choose.item.num);

        Click("Palette/Prop2");
        // Picking a pickup keeps the number typed earlier, 8.
        Assert.Equal((2, 2, 8), (choose.item.type, choose.item.ID, choose.item.num));
        Assert.Equal("prop_2", choose.getCurSP().name);

        Type("Num", "");
        Click("Palette/ColorType2");
        Click("Palette/Color1");
        // The colour pick gives ID 7 from ColorType2 and Color1, and the cleared Num field gives
        // 0.
        Assert.Equal((3, 7, 0), (choose.item.type, choose.item.ID, choose.item.num));
        Assert.Equal("tq_brick_3_1_2", choose.getCurSP().name);

        // OpenBtn flips the open state from its default of true to false, and the tip text shows
        // the new value.
        Click("Buttons/OpenBtn");
        Assert.False(choose.getOpen());
        Assert.Equal("False", Obj("Buttons/OpenBtn/Tip").GetComponent<Text>().text);
    }

    [Fact]
    public void StartBuildsOneCellPerGuideCrossingAndLoadsTheTypedLevel()
    {
        OpenEditor();
        Start("2");
        LevelMake editor = Editor();
        // 11 columns times 18 rows give 198 cells, numbered 1 to 198 in order.
        Assert.Equal(11 * 18, editor.items.Length);
        Assert.Equal(Enumerable.Range(1, 198), editor.items.Select(c => c.ID));
        // With 11 cells per row, ID 12 is the first cell of the second row, so it sits at column
        // V0 and row H1; IDs run row by row.
        Assert.Equal(new Vector3(Obj("Lines/V/V0").transform.position.x, Obj("Lines/H/H1").transform.position.y, 0), Cell(12).transform.position);
        Assert.Equal("2", Obj("Fields/Level").GetComponent<InputField>().text);
        // The expected values come from the level file in the copy, the same one the editor
        // loaded.
        LevelData level = JsonUtility.FromJson<LevelData>(File.ReadAllText(Path.Combine(assets, "StreamingAssets/Level/Level_2_cfg.json")));
        Assert.Equal(level.Star.Select(s => s.ToString()), new[] { "Star1", "Star2", "Star3" }.Select(f => Obj("Fields/" + f).GetComponent<InputField>().text));
        // The brick's count comes from the file, so the test holds whatever number level 2 stores.
        Assert.Equal((1, 1, level.Stage.Single(d => d.ID == 156).num, "brick_1"), (Cell(156).type, Cell(156).typeID, Cell(156).num, Sprite(Cell(156))));
        Assert.Equal((2, 0, "prop_0"), (Cell(191).type, Cell(191).typeID, Sprite(Cell(191))));
        // The next cell, which level 2 leaves empty, stays type 0.
        Assert.Equal(0, Cell(157).type);
    }

    [Fact]
    public void PaintingFollowsTheMouseWhileItsButtonIsHeld()
    {
        OpenEditor();
        Start("");
        Type("Num", "4");
        Click("Palette/Brick6");
        // Cells 100, 101 and 113 are entered while the button is held and get painted.
        Press(Cell(100));
        Drag(Cell(101));
        Drag(Cell(113));
        Release();
        // Cell 114 is entered after release and stays empty, so the held button alone decides what
        // is painted.
        Drag(Cell(114));
        Assert.All(new[] { 100, 101, 113 }, id => Assert.Equal((1, 6, 4, "brick_6"), (Cell(id).type, Cell(id).typeID, Cell(id).num, Sprite(Cell(id)))));
        Assert.Equal(0, Cell(114).type);
        Assert.Equal(3, Editor().items.Count(c => c.type != 0));
        // The Selected image shows the last palette pick.
        Assert.Equal("brick_6", Obj("Selected").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void DownSixShowsTheLevelSixRowsLower()
    {
        OpenEditor();
        // DownSix is pressed before Start, and the loaded level then appears 66 cells lower, that
        // is six rows of 11; level 5's cell 125 shows up at 191.
        Click("Buttons/DownSixBtn");
        Start("5");
        Assert.Equal((3, 10, "tq_brick_3_2_0"), (Cell(125 + 66).type, Cell(125 + 66).typeID, Sprite(Cell(125 + 66))));
        Assert.Equal(0, Cell(125).type);
        Assert.Equal(new[] { 191, 193, 195 }, Editor().items.Where(c => c.type != 0).Select(c => c.ID));

        // A second press turns the shift off, so the same level shows at its own cells again.
        Click("Buttons/DownSixBtn");
        Start("5");
        Assert.Equal((3, 10), (Cell(125).type, Cell(125).typeID));
        Assert.Equal(0, Cell(191).type);
    }

    [Fact]
    public void TheLinesButtonHidesAndShowsTheGuideLines()
    {
        OpenEditor();
        // One button toggles both guide-line groups together.
        Click("Buttons/LinesBtn");
        Assert.False(Obj("Lines/V").activeSelf);
        Assert.False(Obj("Lines/H").activeSelf);
        Click("Buttons/LinesBtn");
        Assert.True(Obj("Lines/V").activeSelf);
        Assert.True(Obj("Lines/H").activeSelf);
    }

    /// <summary>Moves the saved level 1 to the level folder, then a new player starts it from the main menu with these tools.</summary>
    void PlaySaved(string tools = "")
    {
        // Overwrites level 1 in the copy with the editor's output, so the game loads the edited
        // level.
        File.Copy(Path.Combine(assets, "StreamingAssets/out/Level_1_cfg.json"), Path.Combine(assets, "StreamingAssets/Level/Level_1_cfg.json"), true);
        // The phone platform is set before Init and the scene load, so the game starts with it.
        GameSDK.GamePlat.plat = new PhonePlatform();
        Engine.Init(assets, Path.Combine(assets, "player.prefs"));
        gdk_www.filepath = Application.streamingAssetsPath; // read once per process by the game: the copy is the installed game here
        SceneManager.LoadScene(0);
        Engine.Run(2);
        // Tools are set once the menu is up and before the level is started.
        GameData.tools = tools;
        Engine.Click(GameObject.Find("StartBtn"));
        Engine.Run(0.5f);
        // After Start the mode button is pressed, and half a second lets the play scene build its
        // bricks.
        Engine.Click(GameObject.Find("btnNormal"));
        Engine.Run(0.5f);
    }

    [Fact]
    public void ALevelLoadedPaintedAndSavedPlaysInThePlaySceneOnceMovedToTheLevelFolder()
    {
        OpenEditor();
        Start("1");
        Type("Num", "5");
        Click("Palette/Brick3");
        Press(Cell(177));
        Drag(Cell(178));
        Release();
        Type("Num", "");
        Click("Palette/Prop2");
        Paint(Cell(182));
        Type("Num", "4");
        Click("Palette/ColorType2");
        Click("Palette/Color1");
        Paint(Cell(187));
        Click("Buttons/OpenBtn");
        Type("Num", "2");
        Click("Palette/Brick5");
        Paint(Cell(175));
        Click("Palette/Empty");
        Paint(Cell(168));
        Type("Num", "");
        // Num is cleared first so that it does not carry into anything after the paint.
        Type("Star3", "9");
        Click("Buttons/SaveBtn");

        string saved = Path.Combine(assets, "StreamingAssets/out/Level_1_cfg.json");
        LevelData data = JsonUtility.FromJson<LevelData>(File.ReadAllText(saved));
        Assert.Equal("1", data.Level);
        Assert.Equal(new[] { 3, 5, 9 }, data.Star);
        // IDs 169 to 174 come from level 1 as loaded; 168 is absent because it was painted with
        // Empty, and the list comes out in ID order.
        Assert.Equal(new[] { 169, 170, 171, 172, 173, 174, 175, 177, 178, 182, 187 }, data.Stage.Select(d => d.ID));
        // bOpen defaults to true; only 175 is false, since OpenBtn was pressed after 187 was
        // painted and before 175.
        Assert.Equal((1, 3, 5, true), Saved(data, 177));
        Assert.Equal((2, 2, 0, true), Saved(data, 182));
        Assert.Equal((3, 7, 4, true), Saved(data, 187));
        Assert.Equal((1, 5, 2, false), Saved(data, 175));
        // Positions are read now, because PlaySaved loads another scene.
        Vector3[] painted = new[] { 175, 177, 178, 182, 187 }.Select(id => Cell(id).transform.position).ToArray();

        PlaySaved();
        Transform[] bricks = Enumerable.Range(0, GameObject.Find("EnemyBox").transform.childCount)
            .Select(i => GameObject.Find("EnemyBox").transform.GetChild(i)).Where(b => b.gameObject.activeSelf).ToArray();
        // Eleven active bricks, one for each saved Stage entry.
        Assert.Equal(11, bricks.Length);
        // Each brick is placed at its editor cell position raised by 576 and named after the
        // prefab path for its type and typeID.
        Assert.Equal(new[] { "Prefabs/Type1/type_1_5", "Prefabs/Type1/type_1_3", "Prefabs/Type1/type_1_3", "Prefabs/Type2/type_2_2", "Prefabs/Type1/type_1_2" },
            painted.Select(p => bricks.Single(b => b.localPosition == p + new Vector3(0, 576, 0)).name));
        // The colour brick keeps its colour sprite and the number 4 painted with it.
        Transform colour = bricks.Single(b => b.localPosition == painted[4] + new Vector3(0, 576, 0));
        Assert.Equal(("tq_brick_3_1_2", 4), (colour.GetComponent<Image>().sprite.name, colour.GetComponent<itemMake>().num));
        Assert.Equal(5, bricks.Single(b => b.localPosition == painted[1] + new Vector3(0, 576, 0)).GetComponent<itemMake>().num);
    }

    [Fact]
    public void AStarFieldLeftEmptyStopsTheSave()
    {
        OpenEditor();
        Start("1");
        Type("Star2", "");
        // The empty Star2 field makes parsing throw during the click, before anything is written
        // to out.
        Assert.Throws<FormatException>(() => Engine.Click(Obj("Buttons/SaveBtn")));
        Assert.False(File.Exists(Path.Combine(assets, "StreamingAssets/out/Level_1_cfg.json")));
    }

    [Fact]
    public void StartingAgainReusesTheGridAndEmptiesCellsTheLevelDoesNotFill()
    {
        OpenEditor();
        Start("1");
        itemMake[] grid = Editor().items;
        Click("Palette/Brick2");
        Paint(Cell(20));

        // Level 151 reuses the same cell array and empties every cell, while the Level field keeps
        // "1".
        Start("151");
        Assert.Equal(grid, Editor().items);
        Assert.All(grid, c => Assert.Equal((0, 0, "empty"), (c.type, c.num, Sprite(c))));
        Assert.False(Cell(168).text.gameObject.activeSelf);
        Assert.Equal("1", Obj("Fields/Level").GetComponent<InputField>().text);

        // A non-numeric level throws, and afterwards painting leaves cell 30 empty.
        Assert.Throws<FormatException>(() => Start("two"));
        Paint(Cell(30));
        Assert.Equal(0, Cell(30).type);
    }

    [Fact]
    public void ABrickPaintedInTheTopRowsComesDownATurnAtATimeAndTheLevelWaitsForIt()
    {
        OpenEditor();
        Start("1");
        Type("Num", "1");
        Click("Palette/Brick1");
        Paint(Cell(2));
        Click("Buttons/SaveBtn");
        // Tools are seeded as a JSON list before the player starts the level.
        PlaySaved("[2,0,0,0,0]");
        Transform box = GameObject.Find("EnemyBox").transform;
        // Cell 2 is in the top row, and its brick is the only inactive one when the level starts.
        Transform top = Enumerable.Range(0, box.childCount).Select(i => box.GetChild(i)).Single(b => !b.gameObject.activeSelf);
        Assert.Equal(new Vector3(-256, 1152, 0), top.localPosition);

        Play.Shoot("Point2");
        // One shot moves the hidden brick down one 64-unit row.
        Assert.Equal(new Vector3(-256, 1152 - 64, 0), top.localPosition);
        // Two Quakes break every brick shown; the hidden one is still to come, so the level goes on.
        Engine.Click(GameObject.Find("Quake"));
        Engine.Step();
        Engine.Click(GameObject.Find("Quake"));
        Engine.Run(1);
        // After the Quakes only that hidden brick remains among the type_1 bricks, and no pass
        // panel has opened.
        Assert.Equal(new[] { top }, Enumerable.Range(0, box.childCount).Select(i => box.GetChild(i)).Where(b => b.name.Contains("type_1")));
        Assert.Null(Play.Panel<GamePassPanel>());
    }
}
