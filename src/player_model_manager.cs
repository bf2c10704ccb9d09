/*
 * Shares the inspector list of model names through the static AvailableModelsNames when enabled.
 * The static CurrentlySelectedModel starts from the saved LastModelSelected preference in Start,
 * and each preview request then replaces it. CollectAllModelNames rebuilds ModelNames from every
 * prefab in Resources/PlayerModels.
 */
using UnityEngine;

public class player_model_manager : MonoBehaviour
{
    public string[] ModelNames;

    public static string[] AvailableModelsNames;
    public static string CurrentlySelectedModel;

    void OnEnable()
    {
        // This shares the same array reference, not a copy.
        AvailableModelsNames = ModelNames;
        events.OnRequestingPlayerModelPreview += EventsOnOnRequestingPlayerModelPreview;
    }

    private void EventsOnOnRequestingPlayerModelPreview(string modelName)
    {
        CurrentlySelectedModel = modelName;
    }

    void OnDisable()
    {
        events.OnRequestingPlayerModelPreview -= EventsOnOnRequestingPlayerModelPreview;
    }

	// Use this for initialization
	void Start ()
	{
	    // GetString returns an empty string when no model has been saved.
	    CurrentlySelectedModel = PlayerPrefs.GetString("LastModelSelected");
	}

    public void CollectAllModelNames()
    {
        GameObject[] playermodels = Resources.LoadAll<GameObject>("PlayerModels");
        // A new array is assigned here, so AvailableModelsNames keeps the old one until the next
        // OnEnable.
        ModelNames = new string[playermodels.Length];
        for (int i = 0; i < playermodels.Length; i++)
        {
            ModelNames[i] = playermodels[i].name;
        }
    }
}
