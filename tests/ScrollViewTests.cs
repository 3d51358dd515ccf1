/*
 * Checks that ConditionScrollView moves the scroll view back to its start when the content is too
 * small to scroll in the view's direction, whether a drag ends, momentum moves or motion stops.
 * Make builds a view with a 100 by 100 clip region and one widget of the given size as content. It
 * then runs one step so the components start.
 */
using System;
using UnityEngine;
using Xunit;

public class ScrollViewTests
{
    static UIScrollView Make(UIScrollView.Movement movement, int contentWidth, int contentHeight)
    {
        GameObject go = new GameObject("ScrollView");
        go.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 100f, 100f);
        UIScrollView sc = go.AddComponent<UIScrollView>();
        sc.movement = movement;
        GameObject item = new GameObject("Item");
        item.transform.parent = go.transform;
        UIWidget widget = item.AddComponent<UIWidget>();
        widget.width = contentWidth;
        widget.height = contentHeight;
        go.AddComponent<ConditionScrollView>();
        Engine.Step(0.1f);
        return sc;
    }

    [Theory]
    [InlineData(UIScrollView.Movement.Vertical, 300, 50, true)]
    [InlineData(UIScrollView.Movement.Vertical, 50, 300, false)]
    [InlineData(UIScrollView.Movement.Horizontal, 50, 300, true)]
    [InlineData(UIScrollView.Movement.Horizontal, 300, 50, false)]
    public void ContentTooSmallToScrollSpringsBackOnEachEvent(UIScrollView.Movement movement, int width, int height, bool springsBack)
    {
        UIScrollView sc = Make(movement, width, height);
        Vector3 moved = new Vector3(40f, 40f, 0f);
        // Vertical content 50 high, or horizontal content 50 wide, fits inside 100, so the view
        // returns from (40, 40) to zero within 2 s. Content of 300 is large enough that the view
        // stays where it was moved.
        foreach (Action notification in new[] { sc.onDragFinished, sc.onMomentumMove, sc.onStoppedMoving })
        {
            sc.transform.localPosition = moved;
            notification();
            Game.Run(2f);
            Assert.Equal(springsBack ? Vector3.zero : moved, sc.transform.localPosition);
        }
    }

    [Fact]
    public void ResetStartPosMakesTheCurrentPlaceTheStart()
    {
        UIScrollView sc = Make(UIScrollView.Movement.Vertical, 300, 50);
        sc.transform.localPosition = new Vector3(0f, 20f, 0f);
        // ResetStartPos records (0, 20) as the start, so the later spring back ends there rather
        // than at zero.
        sc.GetComponent<ConditionScrollView>().ResetStartPos();
        sc.transform.localPosition = new Vector3(0f, 60f, 0f);
        sc.onDragFinished();
        Game.Run(2f);
        Assert.Equal(new Vector3(0f, 20f, 0f), sc.transform.localPosition);
    }

    [Fact]
    public void AWorldPlotLogsWhenItBecomesVisibleOrInvisible()
    {
        GameObject plot = new GameObject("Plot");
        plot.AddComponent<WorldPlotsScript>();
        Game.Log.Clear();
        plot.SendMessage("OnBecameVisible");
        plot.SendMessage("OnBecameInvisible");
        // Each message logs its own line, in the order sent.
        Assert.Equal(new[] { "可见", "不可见" }, Game.Log);
    }
}
