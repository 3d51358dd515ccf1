/*
 * Springs an NGUI scroll view back to its starting position whenever its content fits the panel
 * along the movement axis and so has nothing to scroll. The same check runs when a drag finishes,
 * during momentum movement and when movement stops. Scroll views whose movement is neither
 * vertical nor horizontal are left alone.
 */
using UnityEngine;



public class ConditionScrollView : MonoBehaviour
{

    private UIScrollView sc;
    private Vector3 constraint = Vector3.zero;
    /// <summary>
    /// Captured in Start and again in ResetStartPos; every spring-back targets this position.
    /// </summary>
    private Vector3 startPos;
    Vector3 offset = Vector3.zero;
    private Vector2 size;


    // Use this for initialization
    void Start()
    {
        // A UIScrollView is required on this same object, and its three events are hooked once
        // here.
        sc = transform.GetComponent<UIScrollView>();
        sc.onDragFinished += DragFinished;
        sc.onMomentumMove += MomentumMove;
        sc.onStoppedMoving += StoppedMoving;

    
        startPos = sc.gameObject.transform.localPosition;
        size = sc.panel.GetViewSize();
    }

    /// <summary>
    /// 重置初始值
    /// </summary>
    public void ResetStartPos() 
    {
        // Before Start has run, sc is null and this does nothing; calling it after the content
        // settles somewhere new makes later springs return there.
        if (sc != null)
        {
            startPos = sc.gameObject.transform.localPosition;
        }
    }

    private void StoppedMoving()
    {
        //设置回弹位置
        if (sc.movement == UIScrollView.Movement.Vertical)
        {
            if (!sc.shouldMoveVertically)
            {
                offset = Vector3.zero;
                // The 8 assigned to the returned SpringPanel's strength replaces the 13 passed to
                // Begin.
                SpringPanel.Begin(sc.gameObject, startPos, 13f).strength = 8f;
               
            }
        }
        else if(sc.movement == UIScrollView.Movement.Horizontal)
        {
            if (!sc.shouldMoveHorizontally)
            {
                offset = Vector3.zero;
       
                SpringPanel.Begin(sc.gameObject, startPos, 13f).strength = 8f;
            }
        }
    }

    private void MomentumMove()
    {
        //设置回弹位置
        if (sc.movement == UIScrollView.Movement.Vertical)
        {
            if (!sc.shouldMoveVertically)
            {
                SpringPanel.Begin(sc.gameObject, startPos, 13f).strength = 8f;
            }
        }
        else if (sc.movement == UIScrollView.Movement.Horizontal)
        {
            if (!sc.shouldMoveHorizontally)
            {

                SpringPanel.Begin(sc.gameObject, startPos, 13f).strength = 8f;
            }
        }
    }

    private void DragFinished()
    {
        //设置回弹位置
        if (sc.movement == UIScrollView.Movement.Vertical)
        {
            if (!sc.shouldMoveVertically)
            {
                SpringPanel.Begin(sc.gameObject, startPos, 13f).strength = 8f;
            }
        }
        else if (sc.movement == UIScrollView.Movement.Horizontal)
        {
            if (!sc.shouldMoveHorizontally)
            {

                SpringPanel.Begin(sc.gameObject, startPos, 13f).strength = 8f;
            }
        }
    }
}
