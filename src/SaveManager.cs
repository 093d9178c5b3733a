/*
 * Saves the current board to obscured prefs and restores it: the score, the three joystick block
 * numbers, and for each grid cell whether it holds a cube and its color number. LoadGame writes
 * those values back into the game manager, shows the saved block in each joystick slot and
 * rebuilds cubes through MakeCube.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SaveManager : MonoBehaviour
{
    public GameManager _gameManager;
   

    public void SaveGame()
    {
        ObscuredPrefs.SetInt("SAVE_SCORE", _gameManager.score);

        for(int i = 0; i < 3; i++)
        {
            ObscuredPrefs.SetInt("SAVE_JOYSTICK_BLOCK_" + i.ToString(), _gameManager.moveBlockNum[i]);
        }

        

        for (int i = 0; i < _gameManager._gridControl.Length; i++)
        {
            
            // Kept as 1 or 0 because the prefs hold ints; the color number is saved for empty
            // cells too.
            if (_gameManager._gridControl[i].cubeOn)
            {
                ObscuredPrefs.SetInt("SAVE_CUBE_ON_" + i.ToString(), 1);
            }
            else
            {
                ObscuredPrefs.SetInt("SAVE_CUBE_ON_" + i.ToString(), 0);
            }

            ObscuredPrefs.SetInt("SAVE_CUBE_COLOR_" + i.ToString(), _gameManager._gridControl[i]._cubeControl.colorNum);
            
        }
        
    }

    public void LoadGame()
    {
       
        _gameManager.score = ObscuredPrefs.GetInt("SAVE_SCORE", 123);
        _gameManager.ScoreSet();
        for (int i = 0; i < 3; i++)
        {
            _gameManager.moveBlockNum[i] = ObscuredPrefs.GetInt("SAVE_JOYSTICK_BLOCK_" + i.ToString(), 0);
        }
        

        for (int i = 0; i < _gameManager.joystickBlock_0.Length; i++)
        {
            _gameManager.joystickBlock_0[i].SetActive(false);
        }
        // The saved block number indexes the joystick array directly, so it must lie within that
        // array; the move box is renamed to the same number.
        _gameManager.joystickBlock_0[_gameManager.moveBlockNum[0]].SetActive(true);
        _gameManager.joystickMoveBox[0].name = _gameManager.moveBlockNum[0].ToString();

        for (int i = 0; i < _gameManager.joystickBlock_1.Length; i++)
        {
            _gameManager.joystickBlock_1[i].SetActive(false);
        }
        _gameManager.joystickBlock_1[_gameManager.moveBlockNum[1]].SetActive(true);
        _gameManager.joystickMoveBox[1].name = _gameManager.moveBlockNum[1].ToString();

        for (int i = 0; i < _gameManager.joystickBlock_2.Length; i++)
        {
            _gameManager.joystickBlock_2[i].SetActive(false);
        }
        _gameManager.joystickBlock_2[_gameManager.moveBlockNum[2]].SetActive(true);
        _gameManager.joystickMoveBox[2].name = _gameManager.moveBlockNum[2].ToString();


        for (int i = 0; i < _gameManager._gridControl.Length; i++)
        {
            
            // Cells saved as empty are skipped rather than cleared.
            if(ObscuredPrefs.GetInt("SAVE_CUBE_ON_" + i.ToString(), 0) == 1)
            {
                
                _gameManager._gridControl[i].MakeCube(ObscuredPrefs.GetInt("SAVE_CUBE_COLOR_" + i.ToString(), 0));
            }
           
        }
        
    }

    

   
}
