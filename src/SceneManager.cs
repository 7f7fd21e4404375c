using UnityEngine;

/// <summary>
/// Keeps a stack of visited scene names in sceneArray, with "BeginScene" pinned at index 0 and
/// scenePointer marking the current top.
/// </summary>
public class SceneManager : MonoBehaviour {

    private  int scenePointer = 0;
	//scene_array, max might not more than 1000 in the game
    public string[] sceneArray = new string[1000];
    
    private static SceneManager instance = null;
	public static SceneManager Instance
	{
		get 
		{
			if (instance == null)
			{
				/*dynamic create instance*/	
				GameObject temp = new GameObject("SceneManager");
				// The object survives scene loads, so the scene history persists for the whole
				// session.
				DontDestroyOnLoad(temp);
				instance = temp.AddComponent<SceneManager>();
			 }
			
			return instance;
		}

    }



    //sets the home scene
    public void gotHomeScene()
    {
        scenePointer = 0;
        sceneArray[0] = "BeginScene";
    }

    //records the scene name if enters a new scene
    public void pushSceneName(string sceneName)
    {
        /*avoid problem by direct click the index C button, */
        if (sceneArray[scenePointer] == "LevelScene")
        {
            // Arriving from "LevelScene" rebuilds the stack as BeginScene, LevelScene before the
            // new scene is pushed.
            gotHomeScene();
            sceneArray[1] = "LevelScene";
            scenePointer = 1;
        }


        // Pushing the scene already on top is ignored, so a reload never adds a duplicate entry.
        if (sceneArray[scenePointer] == sceneName)
            return;
        /*always keeps SceneBegin at scenePointer 0*/
        if (sceneArray[scenePointer] == "BeginScene")
        {
            gotHomeScene();
        }
        scenePointer += 1;
        sceneArray[scenePointer] = sceneName;
    }


    //gets the last but one scene name, avoid the settting scnece recording
    public string getLastSceneName()
    {
        if (scenePointer >= 1)
        {
            return sceneArray[scenePointer - 1];
        }
        return "null";
    }

    public string popSceneName()
    {
        if (sceneArray[scenePointer] == "LevelScene" && sceneArray[scenePointer - 1] == "AchieveScene")
        {
            gotHomeScene();
            return "BeginScene";
        }

        // A score or achievement scene below the top is never returned; the stack resets to home
        // and the level scene is returned instead.
        scenePointer -= 1;
        if (scenePointer < 0)
        {
            gotHomeScene();
            return "BeginScene";
        }


       if (sceneArray[scenePointer] == "ScoreScene" || sceneArray[scenePointer] == "AchieveScene")
       {
           gotHomeScene();
           return "LevelScene";
       }

        return sceneArray[scenePointer];

    }




    private void debugScneName()
    {
        for (int i = 0; i < scenePointer; i++)
        {
            Debug.Log(sceneArray[i]);
        }
    }

  

}
