/*
 * Provides one persistent string key-value store over PlayerPrefs, created on demand by Shard.
 * Shard builds a DataManagerContainer object and adds this component; its Awake registers the
 * component and keeps it across scene loads. Any later copy removes only its own component.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    private static DataManager _instance = null;
    private static GameObject _container;


    private void OnDestroy()
    {
        // A duplicate destroyed in Awake leaves the kept instance in place.
        if (_instance == this)
        {
            _container = null;
            _instance = null;
        }
    }

    public static DataManager Shard
    {
        get
        {
            if (_instance == null)
            {
                _container = new GameObject();
                _container.name = "DataManagerContainer";
                _instance = _container.AddComponent(typeof(DataManager)) as DataManager;
                if (_instance == null)
                {
                    Debug.Log("DataManager null");
                }

              
            }

            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance != null)
        {
            // Destroy(this) removes just this component and leaves its GameObject in the scene.
            Destroy(this);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(this); 
    }

    public void Save_Data(string _key, string _value)
    {
        PlayerPrefs.SetString(_key, _value);
    }
    
    public string Load_Data(string _key)
    {
        string t_ReturnValue;
        
        t_ReturnValue = PlayerPrefs.GetString(_key);

        // A missing key and a stored empty string both come back as null, which callers use as
        // their "not saved yet" test; Load_KoreanData returns the empty string instead.
        if (t_ReturnValue.Equals(string.Empty))
            t_ReturnValue = null;

        return t_ReturnValue;
    }



    public void Save_KoreanData(string _key, string _value)
    {
        PlayerPrefs.SetString(_key, _value);
    }

    public string Load_KoreanData(string _key)
    {
        return PlayerPrefs.GetString(_key);
    }


    public void Delete_AllData()
    {
        PlayerPrefs.DeleteAll();
    }
}
