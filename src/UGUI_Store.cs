using System.Collections.Generic;
using UnityEngine;

public class UGUI_Store : MonoBehaviour
{
    public List<string> _roleTitles = new List<string>();

    /// <summary>
    /// Loads the role titles in the saved language and puts the Grid on the saved role, so that
    /// CenterOnChild_UGUI.CenterChanged selects it.
    /// </summary>
    public void DoAwake()
    {
        Dictionary<string, string> texts = LanguageManager.GetTexts(PlayerPrefs.GetString("Language").Replace("Button", ""));
        _roleTitles.Clear();
        for (int i = 0; i < 6; i++)
        {
            _roleTitles.Add(texts["Role" + i]);
        }
        Transform grid = transform.Find("Scroll View/Grid");
        Vector3 pos = grid.localPosition;
        pos.x = -grid.GetChild(PlayerPrefs.GetInt("DLCplayer")).localPosition.x;
        grid.localPosition = pos;
    }
}
