/*
 * Tests for the pad scripts. Each pad is a trigger box at some x with the script under test, and
 * each body is a plain collider tagged Player or Box, parked at Away. Press moves a body onto a
 * pad's centre and Leave moves it back, and each then plays 0.1 s so the pad can react to the
 * overlap starting or ending. The asserts read the pad's cap height, the target's active state and
 * the clips played. Each test starts from the reset engine that EngineTest gives.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Pads (buttons, switches, a laser generator) pressed by Player or Box bodies.</summary>
public class ButtonTests : EngineTest
{
    /// <summary>
    /// With the default box size of 1, a pad at x 0 spans -0.5 to 0.5 and one at x 10 spans 9.5 to
    /// 10.5, while a body at x 5 spans 4.5 to 5.5, so a parked body touches no pad.
    /// </summary>
    static readonly Vector3 Away = new Vector3(5, 0, 0);

    static T Pad<T>(float x) where T : Component
    {
        var pad = new GameObject(typeof(T).Name);
        pad.transform.position = new Vector3(x, 0, 0);
        // The pad is the trigger side, so the bodies need only a collider and no Rigidbody.
        // Without one, no gravity moves them between steps.
        pad.AddComponent<Collider>().isTrigger = true;
        return pad.AddComponent<T>();
    }

    /// <summary>
    /// The cap is a child of the pad, and its localPosition.y is what the tests read: -0.35 while
    /// pressed and -0.25 when released.
    /// </summary>
    static Transform Cap(Component pad)
    {
        Transform cap = new GameObject("Cap").transform;
        cap.SetParent(pad.transform);
        return cap;
    }

    static Transform Door() => new GameObject("Door").transform;

    static AudioSource Sound(Component pad)
    {
        var source = pad.gameObject.AddComponent<AudioSource>();
        // Three clips are given and only the third is named. The switch tests expect that one,
        // named Switch, to be the clip played.
        pad.gameObject.AddComponent<AudioEffect>().clips = new[] { new AudioClip(), new AudioClip(), new AudioClip { name = "Switch" } };
        return source;
    }

    static Collider Body(string tag)
    {
        var body = new GameObject(tag).AddComponent<Collider>();
        // The tag, not the object's name, is what tells a Player body from a Box body.
        body.tag = tag;
        body.transform.position = Away;
        return body;
    }

    /// <summary>
    /// The body goes to the exact centre of the pad so the two boxes overlap fully.
    /// </summary>
    static void Press(Collider body, Component pad)
    {
        body.transform.position = pad.transform.position;
        Engine.Play(0.1f);
    }

    static void Leave(Collider body)
    {
        body.transform.position = Away;
        Engine.Play(0.1f);
    }

    [Fact]
    public void ButtonShowsObjectWhileHeld()
    {
        var shows = Pad<ButtonDisableObject>(0);
        shows.button = Cap(shows);
        shows.objectToActOn = Door();
        var hides = Pad<ButtonDisableObject>(10);
        hides.button = Cap(hides);
        hides.objectToActOn = Door();
        hides.disableOnPush = true;
        Collider player = Body("Player"), box = Body("Box");
        // One short play lets the scripts set their starting state before any press: the door that
        // shows on push starts hidden and the one that hides on push starts shown.
        Engine.Play(0.1f);
        Assert.False(shows.objectToActOn.gameObject.activeSelf);
        Assert.True(hides.objectToActOn.gameObject.activeSelf);

        // The two pads are 10 apart, so the player and the box each press only their own pad, and
        // both stay pressed together.
        Press(player, shows);
        Press(box, hides);
        Assert.True(shows.objectToActOn.gameObject.activeSelf);
        Assert.Equal(-0.35f, shows.button.localPosition.y);
        Assert.False(hides.objectToActOn.gameObject.activeSelf);

        Leave(player);
        Leave(box);
        Assert.False(shows.objectToActOn.gameObject.activeSelf);
        Assert.Equal(-0.25f, shows.button.localPosition.y);
        Assert.True(hides.objectToActOn.gameObject.activeSelf);
    }

    [Fact]
    public void ButtonFreezesEachPlatformKindWhileHeld()
    {
        var button = Pad<ButtonTriggerPlateform>(0);
        button.button = Cap(button);
        var horizontal = new GameObject("Horizontal").AddComponent<PlateformHorizontal>();
        var vertical = new GameObject("Vertical").AddComponent<PlateformVertical>();
        var moveWait = new GameObject("Move wait").AddComponent<move_wait>();
        Collider player = Body("Player");

        // One button and one player are reused for all three platform kinds. Only plateformToActOn
        // is retargeted between rounds. Each round ends with Leave, so the next Press is a fresh
        // entry.
        foreach (var (platform, isFrozen) in new (Component, System.Func<bool>)[] {
            (horizontal, () => horizontal.isFrozen), (vertical, () => vertical.isFrozen), (moveWait, () => moveWait.isFrozen) })
        {
            button.plateformToActOn = platform.transform;
            Press(player, button);
            Assert.True(isFrozen());
            Leave(player);
            Assert.False(isFrozen());
        }
    }

    [Fact]
    public void SwitchTogglesObjectOnEachEntry()
    {
        var switcher = Pad<SwitchDisableObject>(0);
        switcher.switcher = Cap(switcher);
        switcher.objectToActOn = Door();
        AudioSource sound = Sound(switcher);
        Collider player = Body("Player");

        Press(player, switcher);
        // The switch acts on entry, not while held: after the player leaves, the door stays shown
        // and the cap stays down until the next entry.
        Leave(player);
        Assert.True(switcher.objectToActOn.gameObject.activeSelf);
        Assert.Equal(-0.35f, switcher.switcher.localPosition.y);
        Assert.Equal("Switch", sound.played.Single().name);

        Press(player, switcher);
        Assert.False(switcher.objectToActOn.gameObject.activeSelf);
        Assert.Equal(-0.25f, switcher.switcher.localPosition.y);
        // One clip is played per entry, so two entries give two.
        Assert.Equal(2, sound.played.Count);
    }

    [Fact]
    public void SwitchTogglesPlatformFreezeOnEachEntry()
    {
        var switcher = Pad<SwitchTriggerPlateform>(0);
        switcher.switcher = Cap(switcher);
        var platform = new GameObject("Platform").AddComponent<PlateformVertical>();
        switcher.plateformToActOn = platform.transform;
        AudioSource sound = Sound(switcher);
        Collider box = Body("Box");

        Press(box, switcher);
        Leave(box);
        Assert.True(platform.isFrozen);
        Press(box, switcher);
        Assert.False(platform.isFrozen);
        Assert.Equal(2, sound.played.Count(c => c.name == "Switch"));
    }

    [Fact]
    public void WaitDisableKeepsObjectShownForWaitAfterRelease()
    {
        var button = Pad<wait_disable>(0);
        button.button = Cap(button);
        button.objectToActOn = Door();
        // Leave itself plays 0.1 s, so the door is still shown 0.6 s after release and must be
        // hidden at 1.2 s, past the wait of 1.
        button.wait = 1;
        Collider player = Body("Player");

        Press(player, button);
        Assert.True(button.objectToActOn.gameObject.activeSelf);
        Leave(player);
        Engine.Play(0.5f);
        Assert.True(button.objectToActOn.gameObject.activeSelf);
        Engine.Play(0.6f);
        Assert.False(button.objectToActOn.gameObject.activeSelf);
    }

    [Fact]
    public void LaserTogglesOnEachPlayerEntry()
    {
        var generator = Pad<LaserGenerator>(0);
        // The Renderer is added before look is read, so GetComponent finds the one whose material
        // the generator swaps.
        generator.gameObject.AddComponent<Renderer>();
        generator.laser = new GameObject("Beam");
        generator.audioSource = generator.gameObject.AddComponent<AudioSource>();
        generator.enabled = new Material();
        generator.disabled = new Material();
        generator.onClip = new AudioClip();
        generator.offClip = new AudioClip();
        // The generator starts on, so the first entry must turn it off.
        generator.isEnabled = true;
        Renderer look = generator.GetComponent<Renderer>();
        Collider box = Body("Box"), player = Body("Player");

        // The box's entry turns the generator off and swaps the material. The later Single check
        // on played shows that this entry played no clip.
        Press(box, generator);
        Assert.False(generator.isEnabled);
        Assert.False(generator.laser.activeSelf);
        Assert.Same(generator.disabled, look.material);

        Press(player, generator);
        Assert.True(generator.isEnabled);
        Assert.True(generator.laser.activeSelf);
        Assert.Same(generator.enabled, look.material);
        Assert.Same(generator.onClip, generator.audioSource.played.Single());

        // The box stays on the pad the whole time, and the player must leave before entering again
        // so that the second entry counts as new.
        Leave(player);
        Press(player, generator);
        Assert.False(generator.isEnabled);
        Assert.False(generator.laser.activeSelf);
        Assert.Same(generator.offClip, generator.audioSource.played.Last());
    }
}
