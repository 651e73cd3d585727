/*
 * Fetches a cross-promotion JSON file from a remote folder, then downloads the images it lists
 * into Application.persistentDataPath. LoadContent adds an HttpRequestCrossPromo component and
 * requests the JSON. OnGetTitleDataSuccess stores the response text in PlayerPrefs, and
 * OnGetTitleFinished parses it. For each game, it compares the Version against the JSON saved on
 * the previous run and against the files on disk, and queues the image names that need fetching.
 * Both phases share the one fileRequest component, and each step is started from the previous
 * step's OnRequestFinished callback, so downloads run one after another.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class CrossPromoAdsDownloader : Singleton<MonoBehaviour>
{
    public string gameName;    

    private const bool LOCAL_IP = false;
    private string crossPlatformFile = "CrossPlatformInfo.json";      

    private string platformID;
    private bool isImageDownloaded = false;
    private List<string> requestKeys = new List<string>();
    private HttpRequestCrossPromo fileRequest;
    private List<GamesInfo> gamesInfo = new List<GamesInfo>();    
    /// <summary>
    /// Queue of image file names still to fetch; OnGetImage treats index 0 as the file the
    /// just-finished response belongs to.
    /// </summary>
    private List<string> imagesFileNameToDownload = new List<string>();

    /// <summary>
    /// Cached folder url
    /// </summary>
    private string FolderUrl
    {
        get
        {
            // Plain concatenation with no separator: gameName "X" and platformID "Android" give
            // CrossPromoURL + "XAndroid/".
            return GTMParameters.CrossPromoURL + gameName + platformID + "/";
        }
    }

    /// <summary>
    /// cached images url
    /// </summary>
    private string ImagesUrl
    {
        get
        {
            return FolderUrl + "images/";
        }
    }

    public void LoadContent()
    {
        fileRequest = gameObject.AddComponent<HttpRequestCrossPromo>();

        // platformID must be set before GetTitleFiles, since FolderUrl reads it when the request
        // URL is built.
        platformID = "Android";

        GetTitleFiles();
    }

    private void GetTitleFiles()
    {
        // Only crossPlatformFile is queued, so the chain in OnGetTitleDataSuccess runs once and
        // then calls OnGetTitleFinished.
        requestKeys = new List<string>();
        requestKeys.Add(crossPlatformFile);

        fileRequest.OnRequestFinished = OnGetTitleDataSuccess;
        fileRequest.SendRequest(FolderUrl + requestKeys[0], 60f);
    }

    private void GetFile(string URL)
    {
        fileRequest.SendRequest(URL, 60f);
        fileRequest.OnRequestFinished = OnGetImage;
    }

    private bool IsFileDownloaded(string gameName, bool haveIcon = false)
    {
        // Builds the same "FullScreen" + name + ".jpg" file name that OnGetTitleFinished queues,
        // so a finished download counts as present on later runs.
        string screenImage = Application.persistentDataPath + "/" + "FullScreen" + gameName + ".jpg";
        bool retVal = File.Exists(screenImage);
        if(haveIcon)
        {
            retVal = retVal && File.Exists(Application.persistentDataPath + "/" + "Icon" + gameName + ".jpg");                
        }
        if(!retVal)
            Debug.LogWarning("CrossPromo: path doesnt exists " + Application.persistentDataPath+"/"+"FullScreen"+gameName+".jpg");

        return retVal;
    }

    private void OnGetImage()
    {
        //Save the downloaded file to the path with generic name
        string errorMessage = fileRequest.p_errorMessage;
        bool succeeded = fileRequest.p_error == HttpRequestCrossPromo.RequestError.NONE;

        // The head entry is removed whether or not the request succeeded, so a failed image does
        // not stall the chain; it is only queued again by the version and file checks on a later
        // run.
        string saveFileName = imagesFileNameToDownload[0];

        imagesFileNameToDownload.RemoveAt(0);

        if (succeeded)
        {
            try
            {
                File.WriteAllBytes(Application.persistentDataPath + "/" + saveFileName, fileRequest.p_fileData);
                Debug.Log("CrossPromo saving file : " + saveFileName);
            }
            catch(Exception ex)
            {
                succeeded = false;
                Debug.LogWarning(ex.Message);
            }
        }
        else
        {
            Debug.LogWarning(errorMessage + " : " + saveFileName);
        }
        
        // Starts the next download; the chain ends when the queue is empty.
        if (imagesFileNameToDownload.Count > 0)
        {
            GetFile(ImagesUrl + imagesFileNameToDownload[0]);
        }
    }

    private void OnGetTitleDataSuccess()
    {
        // The key is read before RemoveAt so the response can be matched to the file that was
        // requested.
        var prevRequestKey = requestKeys[0];

        bool succeeded = fileRequest.p_error == HttpRequestCrossPromo.RequestError.NONE;

        requestKeys.RemoveAt(0);

        if (succeeded)
        {
            if (prevRequestKey.Equals(crossPlatformFile))
            {
                var result = System.Text.Encoding.UTF8.GetString(fileRequest.p_fileData);

                // The raw JSON goes under the NEW_ key, which OnGetTitleFinished reads back; if
                // the request fails, whatever an earlier run stored there is used instead.
                PlayerPrefs.SetString("NEW_CROSSPROMO_GAMES_INFO_JSON_STRING",result);
            }
            else
            {
                Debug.LogError("CrossPromo: Title Data wrong; key: " + prevRequestKey + " left: "+string.Join(",",requestKeys.ToArray()));
            }
        }
        else
        {
            Debug.LogWarning("CrossPromo: url error:: "+fileRequest.p_errorMessage);
        }


        if (requestKeys.Count > 0)
        {
            fileRequest.OnRequestFinished = OnGetTitleDataSuccess;
            fileRequest.SendRequest(FolderUrl + requestKeys[0], 60f);
        }
        else
        {
            OnGetTitleFinished();
        }
    }

    private void OnGetTitleFinished()
    {

        var jsonString = PlayerPrefs.GetString("NEW_CROSSPROMO_GAMES_INFO_JSON_STRING", string.Empty);

        
        if(!string.IsNullOrEmpty(jsonString))
        {
            try
            {
                gamesInfo = GamesInfo.ParseJsonToGamesInfo(jsonString);

                //Check if someFile didnt download previuosly or its no updated
                CrossPromoSimpleJSON.JSONArray prevCrossPromoArray = (CrossPromoSimpleJSON.JSONArray)CrossPromoSimpleJSON.JSONArray.Parse(PlayerPrefs.GetString("CROSSPROMO_GAMES_INFO_JSON_STRING", "[]"));
                // A game's images are queued if there is no saved JSON, the saved entry is
                // missing, the Version differs (for example 1.0 saved and 1.1 now), or the image
                // files are not on disk.
                for (int i = 0; i < gamesInfo.Count; ++i)
                {
                    if (String.IsNullOrEmpty(PlayerPrefs.GetString("CROSSPROMO_GAMES_INFO_JSON_STRING")) || //We dont have any previous info
                        prevCrossPromoArray.AsArray[i] == null || //we cant access the info for some reason
                        !Mathf.Approximately(gamesInfo[i].Version, prevCrossPromoArray.AsArray[i]["Version"].AsFloat) || //the versions are different
                        !IsFileDownloaded(gamesInfo[i].GameName, gamesInfo[i].HaveIcon)) //we dont have the actual image
                    {
                        this.imagesFileNameToDownload.Add("FullScreen" + gamesInfo[i].GameName + ".jpg");
                        if (gamesInfo[i].HaveIcon)
                            this.imagesFileNameToDownload.Add("Icon" + gamesInfo[i].GameName + ".jpg");
                    }

                }

                // The new JSON becomes the baseline for the next run's version comparison, and is
                // written only after every game has been checked.
                PlayerPrefs.SetString("CROSSPROMO_GAMES_INFO_JSON_STRING", jsonString);
            }
            catch (Exception ex)
            {
                Debug.LogError("CrossPromo: on json parsing " + ex.Message + " ::: " + ex.StackTrace);
                // After a parse error both keys are cleared, so on the next run every game counts
                // as new and all its images are queued again.
                PlayerPrefs.SetString("NEW_CROSSPROMO_GAMES_INFO_JSON_STRING", string.Empty);                
                PlayerPrefs.SetString("CROSSPROMO_GAMES_INFO_JSON_STRING", string.Empty);

            }

            // Starts the image chain; names queued before an exception are still downloaded.
            if (imagesFileNameToDownload.Count > 0)
            {
                GetFile(ImagesUrl + imagesFileNameToDownload[0]);
            }
        }
        else
        {
            Debug.LogError("CrossPromo: empty or null json" + string.IsNullOrEmpty(jsonString));
        }
    }
}
