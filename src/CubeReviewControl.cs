using UnityEngine;

public class CubeReviewControl : MonoBehaviour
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
        // Depends on _gameManager, which Awake sets before OnEnable runs.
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
            // The colour channels are scaled by 0.86 and alpha is kept, so the preview is darker, not see-through.
            cubeSprite[i].color = _gameManager.cubeColor[i + (colorNum * 4)] * new Color(0.86f, 0.86f, 0.86f);
        }
    }
}
