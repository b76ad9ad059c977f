/*
 * Tests the fader, anchor animator, blink and announcement components by advancing simulated time.
 * It checks alpha, anchored position, movement flags and which announcement objects still exist.
 * Blink and announcement displayers carry a UI_Fader, and displayers also a UI_AnchorAnimator, so
 * fader timing underlies several of these checks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UITests : EngineTest
{
    [Fact]
    public void FaderFadesInAtStartThenOut()
    {
        UI_Fader fader = new GameObject("Panel").AddComponent<UI_Fader>();
        fader.fadeAtStart = true;

        // fadeAtStart is set before the first step, so the fade in begins on that step and alpha
        // reaches 1 by 1.12 s.
        Engine.Step(0.02f);
        Assert.True(fader.isFadingIn);
        Engine.Play(1.1f);
        Assert.Equal(1f, fader.Alpha);
        Assert.False(fader.isFadingIn);

        // With argument 2, alpha is partway after 0.3 s and reaches 0 by 0.6 s.
        fader.FadeOut(2);
        Engine.Play(0.3f);
        Assert.InRange(fader.Alpha, 0.1f, 0.9f);
        Engine.Play(0.3f);
        Assert.Equal(0f, fader.Alpha);
    }

    [Fact]
    public void AnchorAnimatorEasesToOffset()
    {
        var go = new GameObject("Frame", typeof(RectTransform));
        UI_AnchorAnimator anchor = go.AddComponent<UI_AnchorAnimator>();
        anchor.SetPos(new Vector2(0, -200));
        anchor.travelAtStart = true;
        anchor.destination = new Vector2(0, 200);

        Engine.Step(0.02f);
        Assert.True(anchor.isPerformingMovement);
        // The final y is near 0, which is -200 + 200, so the destination acts as an offset from
        // the start. Twenty seconds lets the easing settle within 0.01 and clears the movement
        // flag.
        Engine.Play(20);
        Assert.False(anchor.isPerformingMovement);
        Assert.InRange(go.GetComponent<RectTransform>().anchoredPosition.y, -0.01f, 0.01f);
    }

    [Fact]
    public void BlinkRepeatsUntilDisabled()
    {
        UI_Blink blink = new GameObject("Blink").AddComponent<UI_Blink>();
        // The test adds no fader; this one is on the object together with UI_Blink.
        UI_Fader fader = blink.GetComponent<UI_Fader>();
        blink.fadeSpeed = 5;
        blink.inTime = 1;
        blink.outTime = 1;
        blink.autoStart = true;

        // One cycle: 2 s shown, then 1.5 s hidden.
        Engine.Play(1.5f);
        Assert.Equal(1f, fader.Alpha);
        Engine.Play(2);
        Assert.Equal(0f, fader.Alpha);
        Engine.Play(1.5f);
        Assert.Equal(1f, fader.Alpha);

        // Re-enabled mid-cycle, the new cycle alone runs: the old one would fade out at 5.5 s.
        blink.MakeDisabled();
        blink.MakeEnabled();
        // Time is 5 s at the re-enable and 6 s at this check.
        Engine.Play(1);
        Assert.Equal(1f, fader.Alpha);

        blink.MakeDisabled();
        // Once disabled, alpha is 0 and stays there for the 10 s that follow.
        Engine.Play(10);
        Assert.Equal(0f, fader.Alpha);
    }

    [Fact]
    public void AnnouncesOneAtATimeThenDestroysThem()
    {
        var provider = new GameObject("Announces", typeof(RectTransform)).AddComponent<UI_AnnounceProvider>();
        UI_AnnounceDisplayer small = Notice("Small");
        small.sprites = new System.Collections.Generic.List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
        small.sprite = small.gameObject.AddComponent<Image>();
        provider.small = small;
        provider.medium = Notice("Medium");
        provider.large = Notice("Large");
        provider.large.title = new GameObject("Title").AddComponent<Text>();
        provider.large.title.transform.SetParent(provider.large.transform);
        Engine.Step(0.02f);

        // Success selects sprite index 2. The content differs from the prefab's, so the shown
        // announcement is a copy placed under the provider.
        UI_AnnounceProvider.instance.Small("Saved", UI_AnnounceProvider.SpritesNames.success);
        UI_AnnounceDisplayer first = provider.current;
        Assert.Equal(provider.transform, first.transform.parent);
        Assert.Equal("Saved", first.content.text);
        Assert.Same(small.sprites[2], first.sprite.sprite);
        Assert.NotSame(small.content, first.content);

        UI_AnnounceProvider.instance.Medium("Level unlocked");
        // A new announcement replaces current, and the previous one is destroyed within one step.
        Engine.Step(0.02f);
        Assert.True(first == null);
        UI_AnnounceDisplayer second = provider.current;
        Assert.Equal("Level unlocked", second.content.text);

        UI_AnnounceProvider.instance.Large("Welcome", "Two players, one clock");
        UI_AnnounceDisplayer third = provider.current;
        Engine.Step(0.02f);
        Assert.True(second == null);
        Assert.Equal("Welcome", third.title.text);
        Engine.Play(1);
        Assert.Equal(1f, third.GetComponent<UI_Fader>().Alpha);
        // The large announcement is destroyed by 4.12 s after it was created (0.02 + 1 + 3.1).
        Engine.Play(3.1f);
        Assert.True(third == null);
    }

    static UI_AnnounceDisplayer Notice(string name)
    {
        // The content Text is a child of the prefab, so each copy has its own Text, as the NotSame
        // check above relies on.
        GameObject prefab = GameObject.Prefab(name, typeof(RectTransform));
        var content = new GameObject("Content").AddComponent<Text>();
        content.transform.SetParent(prefab.transform);
        UI_AnnounceDisplayer notice = prefab.AddComponent<UI_AnnounceDisplayer>();
        notice.content = content;
        prefab.AddComponent<UI_Fader>();
        prefab.AddComponent<UI_AnchorAnimator>();
        return notice;
    }
}
