/*
 * Exercises the Common.UI toolkit and a few extension methods against the engine types. UIAdapter
 * is covered for path lookup, showing and hiding, dimming, instantiating, clearing and listener
 * wiring. VBox layout, RectTransformTweens interpolation, and mouse listeners that give way to UI
 * are tested as well. Each test starts with Setup, which resets the engine on a temp folder and
 * empties the shared log list, so log assertions see only that test's messages. UI builds sized
 * RectTransform objects under an optional parent, and F rounds and joins floats so geometry
 * compares as one string. Effects that happen per frame, such as destruction, layout and scene
 * loading, show only after Engine.Step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Common.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J20: the UI toolkit on the engine stand-in.
public class LibraryTests
{
    /// <summary>
    /// One static list shared by every test in the class; it is emptied only by Setup, so Setup
    /// must run before anything is built or logged.
    /// </summary>
    static List<string> Logs => EngineLog.Lines;
    static void Setup() => EngineLog.Reset("libtests");

    static RectTransform UI(string name, Transform parent = null, float w = 100, float h = 100)
    {
        var t = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        // worldPositionStays false keeps the child's local values rather than adjusting them to
        // hold a world pose, so the size and positions set afterwards are in the parent's space.
        if (parent != null) t.SetParent(parent, false);
        t.sizeDelta = new Vector2(w, h);
        return t;
    }

    // Numbers rounded to 2 places, so float noise does not matter.
    static string F(params float[] v) =>
        string.Join(" ", v.Select(x => (Math.Round(x, 2) + 0.0).ToString(CultureInfo.InvariantCulture)));

    [Fact]
    public void UIAdapterFindsShowsInstantiatesClearsAndMeasures()
    {
        Setup();
        var root = UI("Canvas", null, 800, 600);
        var canvas = root.gameObject.AddComponent<Canvas>();
        // Together with the root scale of 2, this checks that rect and instantiate report canvas
        // units, not scaled screen units.
        canvas.scaleFactor = 2;
        root.localScale = Vector3.one * 2; // what a canvas scaler does with that factor
        var panel = UI("Panel", root, 200, 100);
        panel.localPosition = new Vector3(50, 20, 0);
        var title = UI("Title", panel);
        var image = UI("Icon", panel).gameObject.AddComponent<Image>();
        var ui = new UIAdapter { context = new UIContext(), transform = root };

        // Paths are slash-separated child names resolved from the adapter's transform.
        Assert.Same(title, ui["Panel/Title"].transform);
        // A missing path yields an adapter with a null transform and a logged warning instead of
        // an exception.
        Assert.Null(ui["Panel/Nope"].transform);
        Assert.Contains("Warning: UIAdapter cannot find element Panel/Nope", Logs);
        // children returns the panel's children in sibling order.
        Assert.Equal(new[] { "Title", "Icon" }, ui["Panel"].children().Select(c => c.transform.name));
        ui["Panel/Title"].hide();
        Assert.False(title.gameObject.activeSelf);
        ui["Panel/Title"].show();
        Assert.True(title.gameObject.activeSelf);
        Assert.Same(canvas, ui["Panel/Title"].canvas);
        // The panel sits at local (50, 20) with size 200 by 100 and the default centred pivot, so
        // x = 50 - 100 = -50 and y = 20 - 50 = -30; width and height stay 200 and 100 despite the
        // root's scale of 2.
        var r = ui["Panel"].rect;
        Assert.Equal("-50 -30 200 100", F(r.x, r.y, r.width, r.height));
        // Dimming reaches the Image on the child Icon, not only the panel itself, setting its
        // alpha to 0.5; undimming restores plain white.
        ui["Panel"].dimmed = true;
        Assert.Equal(new Color(1, 1, 1, 0.5f), image.color);
        ui["Panel"].dimmed = false;
        Assert.Equal(Color.white, image.color);

        // The clone keeps the prefab's local layout under the scaled canvas.
        var prefab = Engine.NewPrefab("Item", typeof(RectTransform));
        ((RectTransform)prefab.transform).sizeDelta = new Vector2(40, 20);
        prefab.transform.localPosition = new Vector3(5, 6, 0);
        // The clone is parented to the panel and keeps the prefab's local position (5, 6) and size
        // 40 by 20, with no division or multiplication by the canvas factor.
        var item = ui["Panel"].instantiate(prefab).transform;
        Assert.Equal("Item(Clone)", item.name);
        Assert.Same(panel, item.parent);
        Assert.Equal("5 6 40 20", F(item.localPosition.x, item.localPosition.y, item.sizeDelta.x, item.sizeDelta.y));

        // clear only schedules destruction: Title, Icon and the clone all remain until the next
        // Engine.Step.
        ui["Panel"].clear();
        Assert.Equal(3, panel.childCount);
        Engine.Step();
        Assert.Equal(0, panel.childCount);
    }

    [Fact]
    public void UIAdapterClickReplacesTheListenerAndTriggerEntriesFire()
    {
        Setup();
        var root = UI("Canvas");
        var button = UI("Ok", root).gameObject.AddComponent<Button>();
        var said = new List<string>();
        var ui = new UIAdapter { context = new UIContext { audioClick = a => said.Add("sound " + a) }, transform = root };
        // Passing a sound name also plays that sound through the context's audioClick.
        ui["Ok"].onClick(() => said.Add("first"), "click");
        // Each onClick call replaces the earlier listener, so the next invoke runs only "second",
        // and with no sound name no sound is played.
        ui["Ok"].onClick(() => said.Add("second"));
        button.onClick.Invoke();
        ui["Ok"].onClick(() => said.Add("third"), "click");
        button.onClick.Invoke();
        // The sound plays before the action, so "sound click" comes ahead of "third".
        Assert.Equal(new[] { "second", "sound click", "third" }, said);

        said.Clear();
        // Unlike onClick, onEnter adds a trigger entry each time, so both enter handlers fire.
        ui["Ok"].onEnter(() => said.Add("enter"));
        ui["Ok"].onEnter(() => said.Add("enter again"));
        ui["Ok"].onExit(() => said.Add("exit"));
        ui["Ok"].onDown(() => said.Add("down"));
        ui["Ok"].onUp(() => said.Add("up"));
        foreach (var m in new[] { "OnPointerEnter", "OnPointerExit", "OnPointerDown", "OnPointerUp" })
            Engine.SendMessage(button.gameObject, m, new PointerEventData(EventSystem.current));
        Assert.Equal(new[] { "enter", "enter again", "exit", "down", "up" }, said);
    }

    [Fact]
    public void VBoxStacksActiveChildrenFromTheTop()
    {
        Setup();
        var box = UI("Box", null, 100, 300);
        // autoRefresh lets the box lay out its children during the next Step without an explicit
        // call.
        box.gameObject.AddComponent<VBox>().autoRefresh = true;
        var a = UI("A", box, 100, 100);
        var hidden = UI("Hidden", box, 100, 80);
        // The inactive child gets a non-zero y so the assertion can tell that layout left it
        // untouched.
        hidden.localPosition = new Vector3(0, 7, 0);
        hidden.gameObject.SetActive(false);
        var c = UI("C", box, 100, 50);
        Engine.Step();
        // Box spans y -150..150: A takes 50..150, C 0..50; the inactive child keeps its place.
        Assert.Equal("100 25 7", F(a.localPosition.y, c.localPosition.y, hidden.localPosition.y));
    }

    [Fact]
    public void TweensLerpBetweenTwoFramesAndWarnOnAMissingOne()
    {
        Setup();
        var panel = UI("Panel");
        var icon = UI("Icon", panel);
        var tw = panel.gameObject.AddComponent<RectTransformTweens>();
        RectTransformTweens.Snapshot Frame(float k) => new RectTransformTweens.Snapshot
        {
            values = new[]
            {
                new RectTransformTweens.SnapshotValue { path = "Icon", field = RectTransformTweens.SnapshotField.localScale, v3 = Vector3.one * k },
                new RectTransformTweens.SnapshotValue { path = "Icon", field = RectTransformTweens.SnapshotField.sizeDelta, v2 = new Vector2(10, 20) * k },
                new RectTransformTweens.SnapshotValue { path = "Icon", field = RectTransformTweens.SnapshotField.localPosition, v3 = new Vector3(4, 8, 0) * k },
            }
        };
        tw.frames = new List<RectTransformTweens.Snapshot> { Frame(1), Frame(3) };
        // Halfway between the scale-1 and scale-3 frames: scale (1 + 3) / 2 = 2, size (20, 40) and
        // position (8, 16).
        tw.Lerp(0, 1, 0.5f);
        Assert.Equal("2 20 40 8 16", F(icon.localScale.x, icon.sizeDelta.x, icon.sizeDelta.y, icon.localPosition.x, icon.localPosition.y));
        // With only two frames, index 2 does not exist, so Lerp only logs a warning and the icon
        // keeps scale 2.
        tw.Lerp(1, 2, 1);
        Assert.Contains("Warning: RectTransformTweens cannot Lerp from frame 1 to 2", Logs);
        Assert.Equal(2, icon.localScale.x);
    }

    [Fact]
    public void MouseListenersFireUnlessThePointerIsOverUI()
    {
        Setup();
        var es = new GameObject("EventSystem", typeof(EventSystem)).GetComponent<EventSystem>();
        var ml = new GameObject("Ball").AddComponent<MouseListeners>();
        var fired = new List<string>();
        ml.onClick.AddListener(() => fired.Add("click"));
        ml.onMouseDown.AddListener(() => fired.Add("down"));
        ml.onMouseUp.AddListener(() => fired.Add("up"));
        ml.onDownEnter.AddListener(() => fired.Add("enter"));
        // Sends each mouse message once, in this order, to the listener's object.
        void All()
        {
            foreach (var m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton", "OnMouseEnter" })
                Engine.SendMessage(ml.gameObject, m);
        }

        All(); // entering without a button down is no drag
        Engine.SetMouseButton(0, true);
        All();
        // The first pass gives down, up and click but no enter, because no button is held; with
        // button 0 held, the second pass adds onDownEnter.
        Assert.Equal(new[] { "down", "up", "click", "down", "up", "click", "enter" }, fired);

        fired.Clear();
        es.pointerOverGameObject = true; // the mouse is over a UI element
        All();
        Assert.Empty(fired);

        // With touch input only a finger over UI suppresses them, not the mouse flag alone.
        Engine.SetMouseButton(0, false);
        // With a TouchInputModule present, the pointer-over flag alone no longer suppresses
        // events; enter stays silent because button 0 was released.
        es.gameObject.AddComponent<TouchInputModule>();
        All();
        Assert.Equal(new[] { "down", "up", "click" }, fired);
        fired.Clear();
        // With a touch present and the pointer-over flag still set, every event is suppressed
        // again.
        Engine.SetTouches(new Touch(3));
        All();
        Assert.Empty(fired);
    }

    [Fact]
    public void UIMouseListenersForwardEachPointerHandler()
    {
        Setup();
        var l = UI("Panel").gameObject.AddComponent<UIMouseListeners>();
        var fired = new List<string>();
        l.onClick.AddListener(() => fired.Add("click"));
        l.onDown.AddListener(() => fired.Add("down"));
        l.onUp.AddListener(() => fired.Add("up"));
        l.onEnter.AddListener(() => fired.Add("enter"));
        l.onExit.AddListener(() => fired.Add("exit"));
        foreach (var m in new[] { "OnPointerEnter", "OnPointerDown", "OnPointerUp", "OnPointerClick", "OnPointerExit" })
            Engine.SendMessage(l.gameObject, m, new PointerEventData(EventSystem.current));
        // Each pointer message maps to exactly one event, in the order sent.
        Assert.Equal(new[] { "enter", "down", "up", "click", "exit" }, fired);
    }

    [Fact]
    public void ExtensionMethodsMeasureRectsAndFindSceneComponents()
    {
        Setup();
        var parent = UI("Parent", null, 400, 200);
        var child = UI("Child", parent);
        // The pivot point is measured from the lower-left corner: a centred pivot on 400 by 200
        // gives (200, 100), and the 100 by 100 child with pivot (0, 1) gives (0, 100).
        Assert.Equal("200 100", F(parent.getPivotPoint().x, parent.getPivotPoint().y));
        child.pivot = new Vector2(0, 1);
        Assert.Equal("0 100", F(child.getPivotPoint().x, child.getPivotPoint().y));

        // A local rect is measured from the parent's lower-left corner.
        child.setLocalRect(new Rect(0, 0, 100, 50));
        var pc = new Vector3[4];
        var cc = new Vector3[4];
        parent.GetWorldCorners(pc);
        child.GetWorldCorners(cc);
        // The child's lower-left world corner coincides with the parent's, and the child spans 100
        // by 50.
        Assert.Equal(F(pc[0].x, pc[0].y, 100, 50), F(cc[0].x, cc[0].y, cc[2].x - cc[0].x, cc[2].y - cc[0].y));
        // Round trip with stretched anchors.
        child.anchorMin = new Vector2(0, 0);
        child.anchorMax = new Vector2(1, 0.5f);
        child.setLocalRect(new Rect(30, 40, 120, 60));
        var r = child.getLocalRect();
        Assert.Equal("30 40 120 60", F(r.x, r.y, r.width, r.height));

        Assert.True(new[] { 1, 2 }.Contains(2));
        Assert.False(new[] { 1, 2 }.Contains(3));

        // The builder runs when LoadScene takes effect, which happens on the following Step.
        Engine.RegisterScene("S", () =>
        {
            var a = new GameObject("A", typeof(Camera));
            new GameObject("B", typeof(Camera)).transform.SetParent(a.transform);
            var off = new GameObject("Off", typeof(Camera));
            off.transform.SetParent(a.transform);
            off.SetActive(false);
        });
        SceneManager.LoadScene("S");
        Engine.Step();
        // Scene-wide lookup finds the nested camera B but skips the inactive Off.
        Assert.Equal(new[] { "A", "B" },
            SceneManager.GetSceneByName("S").FindObjectsOfType<Camera>().Select(c => c.name).OrderBy(n => n));
    }
}
