/*
 * Stores the clicked mini-game number in BufferManager, then loads the scene set in selectScene.
 */
using FenveFen;
using UnityEngine;

public class SelectMiniGame : MonoBehaviour {
    public Scenes selectScene;

    public void Click(int number){
            
        print(number);
        BufferManager.SetVar(BufferManager.Vars.NumberMiniGameSelected, number);
        SceneLoader.Instance.SwitchToScene(selectScene);
    }
}
