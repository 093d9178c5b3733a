/*
 * Steps this object through each gridPos entry, one every 0.05 seconds, and stores any layer-8
 * GridControl it overlaps there into _gridControl's array at the same index, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GridChecker : MonoBehaviour
{
    public GridControl _gridControl;
    public Vector2[] gridPos;
    int gridNum;
    CircleCollider2D _circleCollider;

    WaitForSeconds delay = new WaitForSeconds(0.05f);

    void Awake ()
    {
        _circleCollider = gameObject.GetComponent<CircleCollider2D>();
    }
    void OnEnable ()
    {
        StartCoroutine("GridCheck");
    }

    IEnumerator GridCheck ()
    {
        yield return delay;

        for (int i = 0; i < gridPos.Length; i++)
        {
            gridNum = i;
            transform.localPosition = gridPos[i];
            // Turning the collider off and on lets overlaps at the new position raise
            // OnTriggerEnter2D again.
            _circleCollider.enabled = false;
            _circleCollider.enabled = true;

            yield return delay;
        }
        
        Destroy(gameObject);
    }

    void OnTriggerEnter2D (Collider2D coll)
    {
        if(coll.gameObject.layer == 8 && coll.tag != "OutLine")
        {
            // gridNum holds the index of the position currently being checked.
            _gridControl._gridControl[gridNum] = coll.GetComponent<GridControl>();
        }
    }
}
