/*
 * Keeps the run's score and money, turns elapsed time into score, and saves or loads
 * PlayerInformation.
 */
using UnityEngine;

public class MyModule : MonoBehaviour 
{
    public int _score;
    public int _money;
    public int _rank;
    float _timer;
    public void Init()
    {
        _timer = 0;
            _score = 0;
        _money = 0;
    }
    /// <summary>
    /// Adds one step of _rank per second: _timer 0.98 plus 0.04 gives 1.02, so score gains _rank,
    /// _timer keeps 0.02 and the caller refreshes the view. At most one step is added per call.
    /// </summary>
    public bool DoUpdate()
    {
        _timer += Time.deltaTime;
        if(_timer>1)
        {
            _score += _rank;
            _timer--;
            return true;
        }
        return false;

    }
    public string GetScore()
    {
        return _score.ToString();
    }

    public void SavePlayerInfo(PlayerInformation info)
    {
        Date.IOHelper.SetData(info);
    }
    /// <summary>
    /// Reads JSON from the PlayerPrefs key GameData, while saving goes through
    /// Date.IOHelper.SetData.
    /// </summary>
    public PlayerInformation LoadPlayerInfo()
    {
        return JsonUtility.FromJson<PlayerInformation>(PlayerPrefs.GetString("GameData"));
    }
}
