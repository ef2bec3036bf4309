/*
 * Checks how ShellGameObject passes string events between controllers linked with
 * setParentController, upward to parents and downward to children, and how name and type filters
 * stop them. It then checks how a SceneOnLoadController appearing in a scene settles objects
 * marked IsSingleton. Node records every event it hears into one list shared with the test, in
 * arrival order. Take compares and clears that sequence after each send.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// ShellGameObject's parent/child messages and filters, and the singleton handling on each
/// OnSceneLoadedEvent, the bridge's included.
/// </summary>
public class MessagingTests : GameTest
{
    /// <summary>Writes what it hears as "name&lt;event" from a child or "name&gt;event" from its parent.</summary>
    class Node : ShellGameObject
    {
        public List<string> Heard;

        /// <summary>
        /// Heard must be set before any event arrives, which Make does right after AddComponent.
        /// </summary>
        protected override void listenToChildEvent<T>(T evt) { Heard.Add(name + "<" + evt); }

        protected override void listenToParentEvent<T>(T evt) { Heard.Add(name + ">" + evt); }

        public void Up<E>(string evt, EventArgument<E> filter = null, bool recursive = false) { sendMessageToParent(evt, filter, recursive); }

        public void Down<E>(string evt, EventArgument<E> filter = null, bool recursive = false) { sendMessageToChildren(evt, filter, recursive); }
    }

    class SubNode : Node { }

    readonly List<string> heard = new List<string>();

    T Make<T>(string name, Node parent) where T : Node
    {
        var n = new GameObject(name).AddComponent<T>();
        n.Heard = heard;
        if (parent)
            n.setParentController(parent);
        return n;
    }

    List<string> Take()
    {
        var r = new List<string>(heard);
        heard.Clear();
        return r;
    }

    static EventArgument<EventObjectNameFilter> ByName(string n) { return new EventArgument<EventObjectNameFilter> { Filter = new EventObjectNameFilter { filterName = n } }; }

    [Fact]
    public void ChildEventsGoUpNearestFirstWhileEachForwarderPassesTheFilter()
    {
        var root = Make<Node>("Root", null);
        var mid = Make<Node>("A", root);
        var leaf = Make<Node>("A", mid);

        // Without recursive, only the nearest parent, mid, hears it.
        leaf.Up<EventFilter>("e1");
        Assert.Equal(new[] { "A<e1" }, Take());
        // The root fails the name filter, so it hears the event but does not pass it on.
        leaf.Up("e2", ByName("A"), true);
        Assert.Equal(new[] { "A<e2", "Root<e2" }, Take());
        // The leaf itself is named A and fails filter B, so nothing is sent at all: each object
        // that hands the event on is checked, the sender included.
        leaf.Up("e3", ByName("B"), true);
        Assert.Empty(Take());
        // Unfiltered, it climbs to the root, which has no parent to pass it to.
        leaf.Up<EventFilter>("e4", null, true);
        Assert.Equal(new[] { "A<e4", "Root<e4" }, Take());
        root.Up<EventFilter>("e5");
        Assert.Empty(Take());
    }

    [Fact]
    public void ParentEventsGoDownDeepestFirstAndFiltersCutWholeSubtrees()
    {
        var root = Make<Node>("Root", null);
        var mid = Make<Node>("Mid", root);
        Make<Node>("X", mid);
        Make<SubNode>("Sub", root);

        root.Down<EventFilter>("e1");
        // Only the direct children, Mid and Sub, hear it; X, under Mid, does not.
        Assert.Equal(new[] { "Mid>e1", "Sub>e1" }, Take());
        root.Down<EventFilter>("e2", null, true);
        // Recursive delivery reaches X before its parent Mid, then Sub.
        Assert.Equal(new[] { "X>e2", "Mid>e2", "Sub>e2" }, Take());
        // Type filters match the exact type only.
        root.Down("e3", new EventArgument<EventComponentTypeFilter> { Filter = new EventComponentTypeFilter { ObjectType = typeof(Node) } }, true);
        // Sub is a SubNode, so it is left out even though it derives from Node.
        Assert.Equal(new[] { "X>e3", "Mid>e3" }, Take());
        // X would match, but Mid fails the filter first and that cuts off its whole subtree; Sub
        // fails too, so no one hears it.
        root.Down("e4", ByName("X"), true);
        Assert.Empty(Take());
        // A filter typed as the base EventFilter is not recognised and blocks everyone.
        root.Down("e5", new EventArgument<EventFilter> { Filter = new EventObjectNameFilter { filterName = "Mid" } });
        Assert.Empty(Take());
    }

    static void SceneLoaded() { new GameObject("Scene On Load").AddComponent<SceneOnLoadController>(); }

    static T Singleton<T>(string name) where T : ShellGameObject
    {
        var s = new GameObject(name).AddComponent<T>();
        s.IsSingleton = true;
        return s;
    }

    static void Load(string scene, System.Action build)
    {
        // The builder runs when the scene loads and adds the SceneOnLoadController last, so the
        // singleton pass sees every object the scene made.
        Engine.RegisterScene(scene, () => { build(); SceneLoaded(); });
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene);
        Engine.Step();
    }

    [Fact]
    public void SingletonsKeepTheFirstStartedAndDropLaterDuplicates()
    {
        var first = Singleton<ShellGameObject>("First");
        var second = Singleton<ShellGameObject>("Second");
        var shared = new GameObject("Shared");
        var sibling = shared.AddComponent<ShellGameObject>();
        var third = shared.AddComponent<ShellGameObject>();
        third.IsSingleton = true;
        // The singleton pass runs here: First is kept, Second's whole object is destroyed, and
        // third, which shares its object with a plain component, is removed alone.
        SceneLoaded();

        Assert.True(first.IsSingletonAlreadyStarted);
        Assert.True(second.IsSingletonDestroyed);
        // Both checks rely on Unity-style equality, where a destroyed object compares equal to
        // null.
        Assert.True(second == null && second.gameObject == null);
        Assert.True(third == null && sibling != null);

        ShellGameObject newer = null;
        // In the next scene the kept First survives and the new duplicate is dropped, while the
        // unmarked sibling goes with the old scene.
        Load("Test Next", () => newer = Singleton<ShellGameObject>("Newer"));
        Assert.True(first != null);
        Assert.True(newer == null);
        Assert.True(sibling == null);
        NoExceptions();
    }

    [Fact]
    public void BridgeKeptFromAnEarlierSceneGivesWayToANewerOne()
    {
        var old = Singleton<GameoverBridge>("Bridge");
        SceneLoaded();
        Assert.True(old.IsSingletonAlreadyStarted);

        GameoverBridge newer = null;
        // Unlike the plain singleton, a GameoverBridge kept from an earlier scene is destroyed in
        // favour of the newer one.
        Load("Test Round", () => newer = Singleton<GameoverBridge>("Bridge"));
        Assert.True(old == null);
        Assert.True(newer.IsSingletonAlreadyStarted);

        // A scene without a bridge of its own keeps the current one, so exactly one remains.
        Load("Test Gameover", () => { });
        Assert.True(newer != null);
        Assert.Single(Object.FindObjectsOfType<GameoverBridge>());
        NoExceptions();
    }
}
