/*
 * Enables or disables every collider in _gridControlColl, but only once a call counter has passed
 * 2; until then each call only advances the counter, and once it is past 2 it stops rising, so
 * every later call acts. While the game manager's save flag is set, both methods reset the counter
 * to -3 and do nothing else, so after that six calls only count (-3 up to 3) and the seventh
 * changes the colliders.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GridOnOff : MonoBehaviour
{
    public GameManager _gameManager;

    public PolygonCollider2D[] _gridControlColl;

    public int zoomInOutCount;

    public void GridCollOn()
    {
        if (_gameManager.save)
        {
            zoomInOutCount = -3;
            return;
        }

        if(zoomInOutCount > 2)
        {
            for (int i = 0; i < _gridControlColl.Length; i++)
            {
                _gridControlColl[i].enabled = true;
            }
        }
        else
        {
            zoomInOutCount++;
        }
    }
    public void GridCollOff()
    {
        if (_gameManager.save)
        {
            zoomInOutCount = -3;
            return;
        }

        if (zoomInOutCount > 2)
        {
            for (int i = 0; i < _gridControlColl.Length; i++)
            {
                _gridControlColl[i].enabled = false;
            }
        }
        else
        {
            zoomInOutCount++;
        }
    }

    /// <summary>
    /// Switches every collider on at once, with no counter or save check.
    /// </summary>
    public void Test1()
    {

        for (int i = 0; i < _gridControlColl.Length; i++)
        {
            _gridControlColl[i].enabled = true;
        }
    }
    public void Test2()
    {

        for (int i = 0; i < _gridControlColl.Length; i++)
        {
            _gridControlColl[i].enabled = false;
        }
    }
}
