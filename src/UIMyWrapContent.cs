/// <summary>
/// The game's UIWrapContent, with calls to refresh the pooled rows on demand.
/// </summary>
public class UIMyWrapContent : UIWrapContent
{
    /// <summary>
    /// Lays the pooled rows out again after the list (minIndex/maxIndex or its data) changed.
    /// </summary>
    public void MyUpdate()
    {
        SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Re-initialises every pooled row now, at the current scroll position.
    /// </summary>
    public void WrapContentForce()
    {
        WrapContent();
    }
}
