/*
 * Colors a movable block and gives it a shadow: Start finds the game manager by tag, creates a
 * shadow under this object and reads the block number from the grandparent's name. That number
 * selects a group of four colors in cubeColor, one for each child sprite named 0 to 3, and the
 * shadow takes the group's first color minus cubeShadowColor.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MoveBlockControl : MonoBehaviour
{
    GameManager _gameManager;
    SpriteRenderer shadowRenderer;
    public int blockNum;
    Vector2 localPos = new Vector2(0, -0.4f);
    public SpriteRenderer[] _spriteRenderer = new SpriteRenderer[4];
    Vector3 cubePos = new Vector3(0, 0.5f, 0);
    // Use this for initialization
    void Start()
    {
        _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        GameObject cubeShadow = Instantiate(_gameManager.cubeShadowPrefab);
        cubeShadow.name = "CubeShadow";
        cubeShadow.transform.SetParent(transform);
        cubeShadow.transform.localPosition = localPos;
        cubeShadow.transform.localScale = Vector3.one;

        // The grandparent's name must be an integer or Int32.Parse throws. Example: name 2 uses
        // cubeColor[8] through cubeColor[11].
        blockNum = System.Int32.Parse(transform.parent.parent.name);



        shadowRenderer = cubeShadow.GetComponent<SpriteRenderer>();
        shadowRenderer.color = _gameManager.cubeColor[blockNum*4] - _gameManager.cubeShadowColor;

        for (int i = 0; i < _spriteRenderer.Length; i++)
        {
            _spriteRenderer[i] = gameObject.transform.Find(i.ToString()).GetComponent<SpriteRenderer>();
        }
        
        ColorSet();

        if (transform.parent.localPosition != cubePos)
        {
            transform.parent.localPosition = cubePos;
        }
    }

    public void ColorSet()
    {
        for (int i = 0; i < _spriteRenderer.Length; i++)
        {
            if (_spriteRenderer[i] != null)
            {
                _spriteRenderer[i].color = _gameManager.cubeColor[i + (blockNum * 4)];
            }
        }

        if(shadowRenderer != null)
        {
            shadowRenderer.color = _gameManager.cubeColor[blockNum * 4] - _gameManager.cubeShadowColor;
        }
    }


    

   
}
