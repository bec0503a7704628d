/*
 * Snaps the role list after a drag. It finds the Grid child whose x plus Grid's own x is closest
 * to zero, tweens Grid to centre that child over 0.2 seconds, and passes the child's index to the
 * role view and the title label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class CenterOnChild_UGUI : MonoBehaviour, IEndDragHandler
{
    public void OnEndDrag(PointerEventData eventData)
    {
        CenterChanged();
    }
    /// <summary>
    /// Centres the Grid child nearest the view's centre and selects that role.
    /// </summary>
    public void CenterChanged()
    {
        Transform grid = transform.Find("Grid");
        int index = 0;
        for (int i = 1; i < grid.childCount; i++)
        {
            if (Mathf.Abs(grid.GetChild(i).localPosition.x + grid.localPosition.x) < Mathf.Abs(grid.GetChild(index).localPosition.x + grid.localPosition.x))
            {
                index = i;
            }
        }
        grid.DOLocalMoveX(-grid.GetChild(index).localPosition.x, 0.2f);
        GameManager._instance._UI.UpdateRoleView(index);
        transform.parent.Find("RoleTitle").GetComponent<Text>().text = transform.parent.GetComponent<UGUI_Store>()._roleTitles[index];
    }
}
