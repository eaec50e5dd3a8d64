/*
 * Tests exercise the NGUI replacement after Harness.Boot: UIButton firing its onClick delegates,
 * UIGrid laying out children by name and TweenPosition moving an object over frames run by
 * EngineHost.
 */
using UnityEngine;
using Xunit;

// The NGUI replacement's behaviour that the screens rely on: buttons, grids, tweens.
public class NguiTests
{
    [Fact]
    public void ButtonPressRunsItsEventDelegateUnlessDisabled()
    {
        Harness.Boot();
        UIButton button = new GameObject("Button").AddComponent<UIButton>();
        int presses = 0;
        EventDelegate.Add(button.onClick, () => presses++);

        button.OnClick();
        Assert.Equal(1, presses);

        // A disabled button ignores OnClick, so the count stays at 1.
        button.isEnabled = false;
        button.OnClick();
        Assert.Equal(1, presses);
    }

    [Fact]
    public void GridRepositionPutsChildrenAtTheirCells()
    {
        Harness.Boot();
        UIGrid grid = new GameObject("Grid").AddComponent<UIGrid>();
        grid.cellWidth = 100f;
        grid.cellHeight = 50f;
        grid.maxPerLine = 2;
        // Children are added out of name order and all placed at (7, 7), so the asserts show that
        // Reposition sorts by name and overwrites positions.
        foreach (string name in new[] { "002", "000", "001" })
        {
            GameObject item = new GameObject(name);
            item.transform.parent = grid.transform;
            item.transform.localPosition = new Vector3(7f, 7f, 0f);
        }

        grid.Reposition();

        Assert.Equal(new Vector3(0f, 0f, 0f), grid.transform.Find("000").localPosition);
        Assert.Equal(new Vector3(100f, 0f, 0f), grid.transform.Find("001").localPosition);
        // With maxPerLine 2, "002" wraps to the second row, one cellHeight down at -50.
        Assert.Equal(new Vector3(0f, -50f, 0f), grid.transform.Find("002").localPosition);
    }

    [Fact]
    public void TweenReachesItsEndAfterItsDurationAndFiresOnFinished()
    {
        Harness.Boot();
        GameObject go = new GameObject("Moving");
        TweenPosition tween = TweenPosition.Begin(go, 0.5f, new Vector3(10f, 0f, 0f));
        int finished = 0;
        tween.AddOnFinished(() => finished++);

        EngineHost.RunFrames(5);
        // Five frames in, the object has moved but has not yet reached the target.
        Assert.InRange(go.transform.localPosition.x, 0.1f, 9.9f);
        Assert.Equal(0, finished);

        EngineHost.RunFrames(30);
        Assert.Equal(new Vector3(10f, 0f, 0f), go.transform.localPosition);
        // After 30 more frames it sits exactly on the target, and onFinished has run once, not on
        // every frame.
        Assert.Equal(1, finished);
    }
}
