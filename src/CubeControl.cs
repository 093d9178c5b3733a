/*
 * Colours and layers one cube's sprites. Each time the cube is enabled it copies a block of four
 * colours from the GameManager, and SpriteSet gives each cube a band of four sorting orders.
 */
using UnityEngine;

public class CubeControl : MonoBehaviour
{
    private GameManager _gameManager;
    public int cubeNum;
    public SpriteRenderer[] cubeSprite;
    public int colorNum;

    void Awake()
    {
        _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    private void OnEnable()
    {
        ColorSet();
    }

    public void SpriteSet()
    {
        for (int i = 0; i < cubeSprite.Length; i++)
        {
            cubeSprite[i].sortingOrder = i + (cubeNum * 4);
        }
    }

    public void ColorSet()
    {
        for (int i = 0; i < cubeSprite.Length; i++)
        {
            // The colour index is i + colorNum*4, so with colorNum 2, sprite 1 takes cubeColor[9].
            cubeSprite[i].color = _gameManager.cubeColor[i + (colorNum * 4)];
        }
    }
}
