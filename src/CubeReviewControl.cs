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
            // Scaling a Color by 0.86 scales all four channels, alpha included, so a channel of
            // 1.0 becomes 0.86.
            cubeSprite[i].color = _gameManager.cubeColor[i + (colorNum * 4)] * 0.86f;
        }
    }
}
