using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// A view of one entry, as a scene's list item would be.
    /// </summary>
    private class Row : MonoBehaviour, IEnhancedScrollItem
    {
        public int Index { get; set; }
        public int Data = -1;
        public List<string> Calls = new List<string>();
        public void OnDeactive() { Calls.Add("deactive"); }
        public void OnCenter() { Calls.Add("center"); }
        public void OnOverCenter() { Calls.Add("over"); }
        public void OnDispose() { Calls.Add("dispose"); }
        public void SetScrollRect(EnhancedScroll scroll) { }
    }

    /// <summary>
    /// Entries 400 x 100, each view made from one template.
    /// </summary>
    private class Rows : IEnhancedScrollDelegate
    {
        public GameObject Template = SceneBuilder.Prefab("Row", 400, 100);
        public List<Row> Made = new List<Row>();
        public List<int> Typed = new List<int>();

        public Rows() { Template.AddComponent<Row>(); }
        public IEnhancedScrollItem CreateObject(EnhancedScroll scroll, Type type)
        {
            Row row = UnityEngine.Object.Instantiate(Template).GetComponent<Row>();
            Made.Add(row);
            return row;
        }
        public Type GetType(EnhancedScroll scroll, int indexData) { Typed.Add(indexData); return typeof(Row); }
        public void SetData(EnhancedScroll scroll, IEnhancedScrollItem item, int indexData) { ((Row) item).Data = indexData; }
        public Vector2 GetSizeItem(EnhancedScroll scroll, int indexData) { return new Vector2(400, 100); }
    }

    /// <summary>
    /// A vertical scroll with a 400 x 400 viewport, spacing 10 and no inertia, holding 20 rows;
    /// with infinity, the rows repeat and snap.
    /// </summary>
    private static EnhancedScroll VerticalScroll(out Rows rows, out RectTransform content, bool infinity = false)
    {
        new TestGame();
        rows = new Rows();
        GameObject root = SceneBuilder.UI("Scroll", null, 0, 0, 400, 400);
        GameObject viewport = SceneBuilder.Stretched("Viewport", root.transform);
        content = (RectTransform) SceneBuilder.UI("Content", viewport.transform, 0, 0, 400, 400).transform;
        content.anchorMin = content.anchorMax = new Vector2(0.5f, 1f);
        content.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 10;
        ScrollRect scrollRect = root.AddComponent<ScrollRect>();
        scrollRect.horizontal = false;
        scrollRect.inertia = false;
        scrollRect.viewport = (RectTransform) viewport.transform;
        scrollRect.content = content;
        EnhancedScroll scroll = root.AddComponent<EnhancedScroll>();
        scroll.InfinityMode = scroll.Snap = infinity;
        scroll.Init(rows);
        scroll.SetSizeData(20);
        Engine.RunFrames(2);
        return scroll;
    }

    private static List<int> Shown(RectTransform content)
    {
        return content.GetComponentsInChildren<Row>(false).Select(row => row.Data).ToList();
    }

    [Fact]
    public void EnhancedScrollKeepsViewsOnlyForVisibleRowsAndReusesThem()
    {
        Rows rows;
        RectTransform content;
        EnhancedScroll scroll = VerticalScroll(out rows, out content);
        Assert.Equal(new[] { 0, 1, 2, 3 }, Shown(content));
        Assert.Equal(20 * 110 - 10, content.rect.height);

        // The player drags the list 1000 up: rows 9 to 12 come into view in the same four views.
        EventSystemHost.BeginDrag(scroll.gameObject, new Vector2(540, 500));
        EventSystemHost.Drag(scroll.gameObject, new Vector2(540, 1500));
        EventSystemHost.EndDrag(scroll.gameObject, new Vector2(540, 1500));
        Engine.RunFrames(2);
        Assert.Equal(1000, content.anchoredPosition.y);
        Assert.Equal(new[] { 9, 10, 11, 12 }, Shown(content));
        Assert.Equal(4, rows.Made.Count);
        Assert.All(rows.Made, row => Assert.Contains("deactive", row.Calls));

        // The padding before the views puts row 9 where it belongs: 9 * 110 from the top.
        Row nine = rows.Made.Single(row => row.Data == 9);
        Assert.Equal(-(990 + 50), nine.transform.localPosition.y, 3);
    }

    [Fact]
    public void EnhancedScrollCentresAnItemOnAVerticalScroll()
    {
        Rows rows;
        RectTransform content;
        EnhancedScroll scroll = VerticalScroll(out rows, out content);
        List<int> centred = new List<int>();
        scroll.CenterItemHandler += (sender, e) => centred.Add(e.Index);

        // Row 15 spans 1650..1750, so its centre sits mid-viewport with the content 1500 up.
        scroll.CenterItem(15);
        Engine.RunSeconds(1f);
        Assert.Equal(15, scroll.CenterIndex);
        Assert.Equal(1500, content.anchoredPosition.y, 3);
        Row fifteen = rows.Made.Single(row => row.Data == 15);
        Assert.Equal("center", fifteen.Calls.Last());

        // Forced: the content moves at once; an index below 0 means the last row.
        scroll.CenterItem(-1, true);
        Assert.Equal(19 * 110 + 50 - 200, content.anchoredPosition.y, 3);
        Assert.Equal(new[] { 15, 19 }, centred);
    }

    [Fact]
    public void EnhancedScrollInInfinityModeSnapsInTheMiddleCopyAndStopsForAShortList()
    {
        Rows rows;
        RectTransform content;
        EnhancedScroll scroll = VerticalScroll(out rows, out content, true);
        ScrollRect scrollRect = scroll.GetComponent<ScrollRect>();
        List<string> errors = new List<string>();
        Application.logMessageReceived += (condition, stack, type) => errors.Add(condition);

        // Three copies of the 20 rows; the views show the middle one, typed by the row's data.
        Assert.Equal(ScrollRect.MovementType.Unrestricted, scrollRect.movementType);
        Assert.Equal(20 * 110, content.anchoredPosition.y, 3);
        Assert.All(rows.Typed, index => Assert.InRange(index, 0, 19));

        // A short drag and release: the list snaps, and the view of the row nearest the middle,
        // a slot of the middle copy, is told it is centred.
        EventSystemHost.BeginDrag(scroll.gameObject, new Vector2(540, 500));
        EventSystemHost.Drag(scroll.gameObject, new Vector2(540, 560));
        EventSystemHost.EndDrag(scroll.gameObject, new Vector2(540, 560));
        Engine.RunSeconds(1f);
        Assert.Empty(errors);
        Row centred = content.GetComponentsInChildren<Row>(false).Single(row => row.Data == scroll.CenterIndex);
        Assert.InRange(centred.Index, 20, 39);
        Assert.Equal("center", centred.Calls.Last());

        // Three rows fit the viewport: one copy, and the list springs back inside its ends.
        scroll.SetSizeData(3);
        Engine.RunSeconds(1f);
        Assert.Equal(ScrollRect.MovementType.Elastic, scrollRect.movementType);
        Assert.Equal(0, content.anchoredPosition.y, 3);
        Assert.Equal(new[] { 0, 1, 2 }, Shown(content));
    }

    [Fact]
    public void DragSystemDrawsALineAlongEachDragAndKeepsOneFadedLine()
    {
        new TestGame();
        Transform canvas = Host.Find("HomeCanvas", go => true).transform;
        GameObject area = SceneBuilder.Stretched("DragArea", canvas);
        GameObject line = SceneBuilder.Prefab("Line", 10, 8);
        Image tail = SceneBuilder.Image("LineTail", line.transform);
        SceneBuilder.Set(line.AddComponent<LineSystem>(), "_images", new[] { tail }, "image", line.AddComponent<Image>());
        DragSystem drag = area.AddComponent<DragSystem>();
        SceneBuilder.Set(drag, "_canvas", canvas.GetComponent<Canvas>(), "_baseLine", line.GetComponent<LineSystem>());
        List<string> calls = new List<string>();
        drag.BeginDragHandler = (direction, length) => calls.Add("begin " + direction + " " + Math.Round(length));
        drag.DragHandler = (direction, length) => calls.Add("drag " + direction + " " + Math.Round(length));
        drag.EndDragHandler = (direction, length) => calls.Add("end " + direction + " " + Math.Round(length));

        // From the screen centre 300 right and 400 up: the direction points back to the start.
        EventSystemHost.BeginDrag(area, new Vector2(540, 960));
        EventSystemHost.Drag(area, new Vector2(840, 1360));
        Engine.Frame();
        LineSystem first = drag.GetComponentsInChildren<LineSystem>(false)[0];
        RectTransform shape = (RectTransform) first.transform;
        Assert.Equal(Vector3.zero, shape.localPosition);
        Assert.Equal(500, shape.sizeDelta.x, 3);
        Assert.Equal(53.13f, shape.localEulerAngles.z, 2);
        EventSystemHost.EndDrag(area, new Vector2(840, 1360));
        Assert.Equal(new[] { "begin (0.00, 0.00, 0.00) 0", "drag (-0.60, -0.80, 0.00) 500", "end (-0.60, -0.80, 0.00) 500" }, calls);
        Engine.RunSeconds(1f);
        Assert.Equal(new[] { 0f, 0f }, first.GetComponentsInChildren<Image>(false).Select(image => image.color.a));

        // A line down and left turns to -135 (225) degrees; when it ends, the first faded line goes.
        EventSystemHost.BeginDrag(area, new Vector2(540, 960));
        EventSystemHost.Drag(area, new Vector2(440, 860));
        Engine.Frame();
        LineSystem second = drag.GetComponentsInChildren<LineSystem>(false)[1];
        Assert.Equal(225f, second.transform.localEulerAngles.z, 2);
        EventSystemHost.EndDrag(area, new Vector2(440, 860));
        Engine.Frame();
        Assert.True(first == null);
        Assert.Equal(new[] { second }, drag.GetComponentsInChildren<LineSystem>(false));
    }

    /// <summary>
    /// A panel on a screen-space canvas, whose world position is the screen's centre, spawns a
    /// still item each second along its bottom edge; items inside it are kept.
    /// </summary>
    [Fact]
    public void BackgroundEffectKeepsTheItemsInsideItsPanel()
    {
        new TestGame();
        GameObject canvas = SceneBuilder.UI("ScreenCanvas", null, 540, 960, 1080, 1920);
        GameObject panel = SceneBuilder.Stretched("Panel", canvas.transform);
        GameObject bubble = SceneBuilder.Prefab("Bubble", 50, 50);
        SceneBuilder.Set(bubble.AddComponent<BackgroundEffectItem>(), "_rootObject", bubble.AddComponent<Image>(),
            "_sprites", new Sprite[0], "_minSpeed", 0f, "_maxSpeed", 0f);
        SceneBuilder.Set(panel.AddComponent<BackgroundEffect>(), "_baseBackgroundEffectItem", bubble.GetComponent<BackgroundEffectItem>());

        Engine.RunSeconds(2.5f);
        Assert.Equal(3, panel.transform.GetComponentsInChildren<BackgroundEffectItem>(false).Length);
    }

    /// <summary>
    /// A pulse stopped halfway by a disable leaves the object at its own size.
    /// </summary>
    [Fact]
    public void EffectJumpPutsTheSizeBackWhenDisabled()
    {
        new TestGame();
        GameObject star = SceneBuilder.UI("Star", null);
        star.AddComponent<EffectJump>();
        Engine.RunSeconds(1.6f);
        Assert.NotEqual(1f, star.transform.localScale.x);
        star.SetActive(false);
        Assert.Equal(Vector3.one, star.transform.localScale);
    }

    [Fact]
    public void LoadWithFreeMemoryGoesThroughEmptyAndWaitsForTheLoadPhase()
    {
        TestGame game = new TestGame();
        List<string> events = new List<string>();
        LoadSceneManager.BeginLoadSceneHandler += () => events.Add("begin " + game.Scene);
        LoadSceneManager.EndLoadSceneHandler += () => events.Add("end");
        LoadSceneManager.LoadWithFreeMemory("Level", () => events.Add("callback"));

        // LoadScenePhase (kept from Loading) sets a 1 s delay before the target load.
        List<string> scenes = new List<string> { game.Scene };
        float start = Time.time;
        while (game.Scene != "Level" && Time.time - start < 3f)
        {
            Engine.Frame();
            if (scenes[scenes.Count - 1] != game.Scene) scenes.Add(game.Scene);
        }
        Assert.Equal(new[] { "Home", "Empty", "Level" }, scenes);
        Assert.InRange(Time.time - start, 1f, 1.2f);
        Assert.Equal(new[] { "begin Home", "callback", "end" }, events);
        Assert.NotNull(Host.Find("LevelView", go => true));
    }
}
