/*
 * Records each lifecycle hook of a small tree of ManagedBehaviour nodes into a shared log and
 * checks the order after each call and frame. A second test checks how ChangeScene hands over
 * between two scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ManagedBehaviourTests : EngineTest
{
    static readonly List<string> log = new List<string>();

    class Node : ManagedBehaviour
    {
        /// <summary>
        /// Exposes the protected AddChildBehaviour and isAutoUpdate to the test.
        /// </summary>
        public void Add(Node child) { AddChildBehaviour(child); }
        public bool autoUpdate { set { isAutoUpdate = value; } }
        void Log(string hook) { log.Add(name + "." + hook); }
        protected override void BehaviourInitialize() { Log("Init"); }
        protected override void BeforeRun() { Log("BeforeRun"); }
        protected override void AfterRun() { Log("AfterRun"); }
        protected override void BehaviourPause() { Log("Pause"); }
        protected override void BehaviourResume() { Log("Resume"); }
        protected override void BeforeUpdate() { Log("BeforeUpdate"); }
        protected override void AfterUpdate() { Log("AfterUpdate"); }
        protected override void ViewUpdate() { Log("View"); }
        protected override void BeforeStop() { Log("BeforeStop"); }
        protected override void AfterStop() { Log("AfterStop"); }
        protected override void BeforeDestroy() { Log("BeforeDestroy"); }
        protected override void AfterDestroy() { Log("AfterDestroy"); }
    }

    class SampleScene : Scene
    {
        public object[] parameters;
        public void OuterInitialize(int number, string text) { parameters = new object[] { number, text }; }
    }

    /// <summary>
    /// Reads and clears the shared log, so each check sees only the hooks logged since the last
    /// one.
    /// </summary>
    string[] Take()
    {
        var taken = log.ToArray();
        log.Clear();
        return taken;
    }

    [Fact]
    public void TreeFollowsTheLifecycleThroughItsManagers()
    {
        log.Clear();
        var root = BehaviourGenerator.Create<Node>("root");
        var child = BehaviourGenerator.Create<Node>("child");
        root.Add(child);
        root.autoUpdate = true;
        Assert.Equal(new[] { "root.Init", "child.Init" }, Take());
        // Adding the child also reparents its transform under the root.
        Assert.Same(root.transform, child.transform.parent);

        Engine.Step();
        // Nothing runs before Run, even with auto update on.
        Assert.Empty(Take());

        root.Run();
        root.Run();
        // The second Run logs nothing. Running the root resumes and runs the child inside the
        // root's own Before and After hooks.
        Assert.Equal(new[] { "root.BeforeRun", "child.Resume", "child.BeforeRun", "child.AfterRun", "root.AfterRun" }, Take());

        Engine.Step();
        // Each child's whole update, its view included, runs between its parent's BeforeUpdate and
        // AfterUpdate, and the parent's view comes last.
        Assert.Equal(new[] { "root.BeforeUpdate", "child.BeforeUpdate", "child.AfterUpdate", "child.View",
            "root.AfterUpdate", "root.View" }, Take());

        root.Pause();
        Engine.Step();
        // While paused, a frame runs no update hooks.
        Assert.Equal(new[] { "root.Pause", "child.Pause" }, Take());
        root.Resume();
        Engine.Step();
        Assert.Equal(new[] { "root.Resume", "child.Resume", "root.BeforeUpdate", "child.BeforeUpdate",
            "child.AfterUpdate", "child.View", "root.AfterUpdate", "root.View" }, Take());

        root.Stop();
        // Repeated Stop and DoDestroy calls each log only once.
        root.Stop();
        Engine.Step();
        Assert.Equal(new[] { "root.BeforeStop", "child.BeforeStop", "child.AfterStop", "root.AfterStop" }, Take());

        root.DoDestroy();
        root.DoDestroy();
        Assert.Equal(new[] { "root.BeforeDestroy", "child.BeforeDestroy", "child.AfterDestroy", "root.AfterDestroy" }, Take());
        Assert.True(root.TrueDestroy());
        // After TrueDestroy the object still exists until the next frame, when root and child both
        // compare equal to null.
        Assert.True(root != null);
        Engine.Step();
        Assert.True(root == null);
        Assert.True(child == null);
    }

    [Fact]
    public void ChangeSceneStopsTheOldSceneAndRunsTheNewOne()
    {
        var first = BehaviourGenerator.Create<SampleScene>("first");
        var second = BehaviourGenerator.Create<SampleScene>("second");
        // Created scenes start inactive, and Run activates them.
        Assert.False(first.gameObject.activeSelf);

        first.Run();
        Assert.True(first.gameObject.activeSelf);

        // The extra arguments reach second's OuterInitialize before it runs.
        first.ChangeScene(second, 3, "start");

        Assert.False(first.isRunning);
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal(new object[] { 3, "start" }, second.parameters);
        Assert.True(second.isRunning);
        Assert.True(second.gameObject.activeSelf);
    }
}
