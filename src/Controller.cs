using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class Controller : MonoBehaviour {
  //variables for recordingdata
  public Content contentref;

  public GameObject playerPrefab;
  public Camera minimapCamera;
  [SerializeField] public string[] sceneList;

  //Set version of game right, only log files with correct gameversion will count as participant enrolments.
  public string CurrentAppVersion = "NRT_v_1_06082018";

  private Scene mainScene;
  private Scene loadedScene;
  private GameObject player;
  private float levelStartTime;
  private System.Action SceneUpdate;

  public FirstPersonController fpsscript;
  public int MaxCoins = 2;
  public int MaxRounds;
  public int OrderAmount;
  public int EgoLMphase = 0;
  public bool BetweenRounds;
  public float OnsetTimeBR;
  public float BRTime = 3.0f;

  private bool Paused;
  public GameObject Canvas;

  public bool PlayState;
  // Variables for navigation tasks

  /// <summary>
  /// train end is shown when pups get this close to the target
  /// </summary>
  public static float PercentageOfPath = 1.0f;
  public string Rightpath;
  public string Leftpath;
  public int[] landmarkSelection;

  // Variables for orientationtasks
  public static int CurrentOrder;
  public string ContactBlockName;

  public static string MapViewMode;

  void Awake() {
    // only the first instance of a controller can exist, destroy all others.
    if (App.controller == null) {
      App.controller = this;
    }
    else {
      ExtensionMethods.Destroy(gameObject);
    }
    // Set a default content configuration when the model has no content defined.
    if (App.model.content == null) {
      App.model.content = GenerateContent.DefaultContent();
    }
    mainScene = SceneManager.GetActiveScene();
  }

  void Start() {
    //attempts to restore a session (valid session are enrolled in the database)
    App.service.RestoreSession(
      (succes, error) => {
        if (succes) {
          App.ui.Show(UIPage.StartMenu);
        }
        else {
          App.ui.Show(UIPage.Login);
        }
      }
    );

  }

  void Update() {
    if (SceneUpdate != null) {
      SceneUpdate();
    }
    BetweenRoundsTime();

    if (Input.GetKeyDown(KeyCode.F12)) {
      Debug.Log(ContactBlockName);
    }

    // General pause controls
    if (Input.GetKeyDown("escape")) {
      if (PlayState) {
        if (Paused) {
          Unpause();
        }
        else if (Paused == false) {
          Pause();
        }
      }
    }
  }

  IEnumerator LoadScene(string sceneName, System.Action onComplete) {
    // Unloads the previous task scene before the additive load so only one task scene sits beside
    // the main scene.
    SceneManager.UnloadScene(loadedScene.buildIndex);
    AsyncOperation op = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

    while (!op.isDone && !loadedScene.isLoaded && !loadedScene.IsValid()) {
      yield return new WaitForEndOfFrame();
    }

    // Scene handle is looked up by name after loading; DisableDefaultCameras and CollectTargets
    // search this scene.
    loadedScene = SceneManager.GetSceneByName(sceneName);
    onComplete();
  }

  private void DisableDefaultCameras() {
    // Task scenes may carry their own cameras; switching them off leaves the player and minimap
    // cameras in control.
    foreach (Camera cam in loadedScene.FindObjectsOfType<Camera>()) {
      cam.gameObject.SetActive(false);
    }
  }

  public void Navigate(UIPage page) {
    App.ui.Show(page);
  }


  public void Navigate(Challenge challenge, int blockIndex, int roundIndex) {
    Debug.LogFormat("Navigate {0} block {1} round {2}", challenge.type, blockIndex, roundIndex);

    //stop if update correct order
    SceneUpdate = null;

    // if the player object is to be spawned in the next mini game destroy it, the game will spawn him back in.
    if (player != null) {
      ExtensionMethods.Destroy(player);
      player = null;
    }

    //save the blockIndex and roundIndex where the user is at.
    App.model.currentSession.blockIndex = blockIndex;
    App.model.currentSession.roundIndex = roundIndex;
    // Each round's coins start from zero; task setups below may then set their own starting
    // amount.
    App.model.currentSession.inventoryCoins = 0;
    ChallengeBlock block = challenge.blocks[blockIndex];
    ChallengeRound round = block.rounds[roundIndex];
    MapSet mapset = challenge.maps[round.mapSetIndex];
    // The same index is reused to pick the matching scrambled scene in the landmark navigation
    // task.
    int PickmapInt = Random.Range(0, mapset.sceneNames.Length);
    string mapName = mapset.sceneNames[PickmapInt];
    // picks a random scene from the available scene names
    string scene = mapName;

    if (challenge.type == ChallengeType.EgoNavigation || challenge.type == ChallengeType.EgoNavigationLandmarks) {
      scene = "Egocentic_DecisionPoint";
    }


    if (challenge.type == ChallengeType.EgoOrientation) {
      scene = "Egocentric_Orientation_Loadout";
    }

    if (challenge.type == ChallengeType.AlloOrientationConfiguration) {
      scene = "Landmark_Corsi";
    }

    // various details about the round to log
    Details details = new Details() {
      appversion = CurrentAppVersion,
      scene = scene,
      mapmode = round.mapMode,
      param = round.param
    };

    //Load the correct gamescene.
    StartCoroutine(
      LoadScene(
        scene,
        () => {
          App.model.currentChallenge = challenge;
          App.model.minimapCameraSize = mapset.minimapCameraSize;

          // Use depth perception to give the player a sense of the size of the environment
          RenderSettings.fog = true;
          RenderSettings.fogColor = challenge.fogColor;
          RenderSettings.fogStartDistance = challenge.fogNear;
          RenderSettings.fogEndDistance = challenge.fogFar;
          PlayState = true;

          switch (challenge.type) {
            case ChallengeType.AlloOrientationConfiguration: {
              //rebuild and randomize environment from Mapname (which is used as a carrier of the environment info.
              string[] CorsimapNameArray = mapName.Split(char.Parse(","));
              Debug.Log(CorsimapNameArray[1]);
              StringShuffle(CorsimapNameArray);
              // Needs at least nine comma-separated parts in mapName, and only the first nine are
              // used after the shuffle. Each part lands at one Corsi location, so shuffling
              // changes which location gets which order block while the set of blocks stays the
              // same.
              string corsimapName = CorsimapNameArray[0] + CorsimapNameArray[1] + CorsimapNameArray[2] + CorsimapNameArray[3] + CorsimapNameArray[4] + CorsimapNameArray[5] + CorsimapNameArray[6] + CorsimapNameArray[7] + CorsimapNameArray[8];
              Debug.Log(corsimapName);
              InitCorsiBlocks(corsimapName);

              // Game variable settings
              MaxCoins = Mathf.Min(App.model.currentSession.blockIndex + 2, 9);
              App.model.currentSession.inventoryCoins = 0;
              CurrentOrder = 0;
              MaxRounds = 3;
              ///Each knows which order is correct, and when it reaches the OrderAmount number (at most the nine orders a map holds) it switches rounds
              OrderAmount = Mathf.Min(App.model.currentSession.blockIndex + 2, 9);

              // Initialize scene
              DisableDefaultCameras();
              SpawnPlayer(GameObject.Find("PlayerStartLocation").transform.position);
              ShowMinimap();

              // when two collide --> record the contact block name
              PlayerCollisionReporter reporter = player.GetComponent<PlayerCollisionReporter>();
              reporter.OnCollision +=
                (c) => {
                  // Keeps only the most recent contact. A Space press therefore judges whichever
                  // block was touched last, even if the player has since moved away.
                  ContactBlockName = c.name;
                };

              // CurrentOrder is static; each round starts it at 0, and a completed sequence sets it back.
              SceneUpdate = () => {
                /// When violetkey1 is being pressed, check which Noisebox is being contacted, 
                /// if correct: +1 point, move on to next order until completing the order, then new round.
                /// if wrong: -1 point, go back to order 1.
                if (Input.GetKeyDown(KeyCode.Space)) {
                  Debug.Log(("contact is" + ContactBlockName));
                  // Bumper N is correct only when CurrentOrder is N-1. Any other press costs a
                  // coin, never taking the total below zero, and leaves CurrentOrder unchanged.
                  if (ContactBlockName == "Bumper1") {
                    if (CurrentOrder != 0) {
                      if (App.model.currentSession.inventoryCoins > 0) {
                        App.model.currentSession.inventoryCoins -= 1;
                      }
                      Debug.Log("InCorrectBumb");
                      App.ui.Animate_PointDown();
                    }
                    if (CurrentOrder == 0) {
                      App.model.currentSession.inventoryCoins += 1;
                      App.ui.PointUp_Animation();
                      CurrentOrder = CurrentOrder + 1;
                      Debug.Log("CorrectBumb");
                      Debug.Log("CurrentOder = " + CurrentOrder);
                      // when nr of points reach the amount od coins in round -> log round data, start new round
                      if (CurrentOrder == OrderAmount) {
                        // loggen
                        details.sb.AppendFormat("Environment = {0};\t", corsimapName);
                        App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                        OnsetTimeBR = Time.time;
                        BetweenRounds = true;
                        CurrentOrder = 0;
                      }
                    }
                  }
                  if (ContactBlockName == "Bumper2") {
                    if (CurrentOrder != 1) {
                      if (App.model.currentSession.inventoryCoins > 0) {
                        App.model.currentSession.inventoryCoins -= 1;
                      }
                      Debug.Log("InCorrectBumb");
                      App.ui.Animate_PointDown();
                    }
                    if (CurrentOrder == 1) {
                      App.model.currentSession.inventoryCoins += 1;
                      App.ui.PointUp_Animation();
                      CurrentOrder = CurrentOrder + 1;
                      Debug.Log("CorrectBumb");
                      Debug.Log("CurrentOder = " + CurrentOrder);
                      // when nr of points reach the amount od coins in round -> log round data, start new round
                      if (CurrentOrder == OrderAmount) {
                        // // Log data
                        details.sb.AppendFormat("Environment = {0};\t", corsimapName);
                        App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                        OnsetTimeBR = Time.time;
                        BetweenRounds = true;
                        CurrentOrder = 0;
                      }
                    }
                  }
                  if (ContactBlockName == "Bumper3") {
                    if (CurrentOrder != 2) {
                      if (App.model.currentSession.inventoryCoins > 0) {
                        App.model.currentSession.inventoryCoins -= 1;
                      }
                      Debug.Log("InCorrectBumb");
                      App.ui.Animate_PointDown();
                    }
                    if (CurrentOrder == 2) {
                      App.model.currentSession.inventoryCoins += 1;
                      App.ui.PointUp_Animation();
                      CurrentOrder = CurrentOrder + 1;
                      Debug.Log("CorrectBumb");
                      Debug.Log("CurrentOder = " + CurrentOrder);
                      // when nr of points reach the amount od coins in round -> log round data, start new round
                      if (CurrentOrder == OrderAmount) {
                        // // Log data
                        details.sb.AppendFormat("Environment = {0};\t", corsimapName);
                        App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                        OnsetTimeBR = Time.time;
                        BetweenRounds = true;
                        CurrentOrder = 0;
                      }
                    }
                  }
                  if (ContactBlockName == "Bumper4") {
                    if (CurrentOrder != 3) {
                      if (App.model.currentSession.inventoryCoins > 0) {
                        App.model.currentSession.inventoryCoins -= 1;
                      }
                      Debug.Log("InCorrectBumb");
                      App.ui.Animate_PointDown();
                    }
                    if (CurrentOrder == 3) {
                      App.model.currentSession.inventoryCoins += 1;
                      App.ui.PointUp_Animation();
                      CurrentOrder = CurrentOrder + 1;
                      Debug.Log("CorrectBumb");
                      Debug.Log("CurrentOder = " + CurrentOrder);

                      // when nr of points reach the amount od coins in round -> log round data, start new round
                      if (CurrentOrder == OrderAmount) {
                        // // Log data
                        details.sb.AppendFormat("Environment = {0};\t", corsimapName);
                        App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                        OnsetTimeBR = Time.time;
                        BetweenRounds = true;
                        CurrentOrder = 0;
                      }
                    }
                  }
                  if (ContactBlockName == "Bumper5") {
                    if (CurrentOrder != 4) {
                      if (App.model.currentSession.inventoryCoins > 0) {
                        App.model.currentSession.inventoryCoins -= 1;
                      }
                      Debug.Log("InCorrectBumb");
                      App.ui.Animate_PointDown();
                    }
                    if (CurrentOrder == 4) {
                      App.model.currentSession.inventoryCoins += 1;
                      App.ui.PointUp_Animation();
                      CurrentOrder = CurrentOrder + 1;
                      Debug.Log("CorrectBumb");
                      Debug.Log("CurrentOder = " + CurrentOrder);
                      // when nr of points reach the amount od coins in round -> log round data, start new round
                      if (CurrentOrder == OrderAmount) {
                        // // Log data
                        details.sb.AppendFormat("Environment = {0};\t", corsimapName);
                        App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                        OnsetTimeBR = Time.time;
                        BetweenRounds = true;
                        CurrentOrder = 0;
                      }
                    }
                  }
                  if (ContactBlockName == "Bumper6") {
                    if (CurrentOrder != 5) {
                      if (App.model.currentSession.inventoryCoins > 0) {
                        App.model.currentSession.inventoryCoins -= 1;
                      }
                      Debug.Log("InCorrectBumb");
                      App.ui.Animate_PointDown();
                    }


                    if (CurrentOrder == 5) {
                      App.model.currentSession.inventoryCoins += 1;
                      App.ui.PointUp_Animation();
                      CurrentOrder = CurrentOrder + 1;
                      Debug.Log("CorrectBumb");
                      Debug.Log("CurrentOder = " + CurrentOrder);
                      // when nr of points reach the amount od coins in round -> log round data, start new round
                      if (CurrentOrder == OrderAmount) {
                        // // Log data
                        details.sb.AppendFormat("Environment = {0};\t", corsimapName);
                        App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                        OnsetTimeBR = Time.time;
                        BetweenRounds = true;
                        CurrentOrder = 0;
                      }
                    }
                  }
                  if (ContactBlockName == "Bumper7") {
                    if (CurrentOrder != 6) {
                      if (App.model.currentSession.inventoryCoins > 0) {
                        App.model.currentSession.inventoryCoins -= 1;
                      }
                      Debug.Log("InCorrectBumb");
                      App.ui.Animate_PointDown();
                    }
                    if (CurrentOrder == 6) {
                      App.model.currentSession.inventoryCoins += 1;
                      App.ui.PointUp_Animation();
                      CurrentOrder = CurrentOrder + 1;
                      Debug.Log("CorrectBumb");
                      Debug.Log("CurrentOder = " + CurrentOrder);
                      // when nr of points reach the amount od coins in round -> log round data, start new round
                      if (CurrentOrder == OrderAmount) {
                        // // Log data
                        details.sb.AppendFormat("Environment = {0};\t", corsimapName);
                        App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                        OnsetTimeBR = Time.time;
                        BetweenRounds = true;
                        CurrentOrder = 0;
                      }
                    }
                  }
                  if (ContactBlockName == "Bumper8") {
                    if (CurrentOrder != 7) {
                      if (App.model.currentSession.inventoryCoins > 0) {
                        App.model.currentSession.inventoryCoins -= 1;
                      }
                      Debug.Log("InCorrectBumb");
                      App.ui.Animate_PointDown();
                    }
                    if (CurrentOrder == 7) {
                      App.model.currentSession.inventoryCoins += 1;
                      App.ui.PointUp_Animation();
                      CurrentOrder = CurrentOrder + 1;
                      Debug.Log("CorrectBumb");
                      Debug.Log("CurrentOder = " + CurrentOrder);
                      // when nr of points reach the amount od coins in round -> log round data, start new round
                      if (CurrentOrder == OrderAmount) {
                        // // Log data
                        details.sb.AppendFormat("Environment = {0};\t", corsimapName);
                        App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                        OnsetTimeBR = Time.time;
                        BetweenRounds = true;
                        CurrentOrder = 0;
                      }
                    }
                  }
                  if (ContactBlockName == "Bumper9") {
                    if (CurrentOrder != 8)// wrong
                    {
                      if (App.model.currentSession.inventoryCoins > 0) {
                        App.model.currentSession.inventoryCoins -= 1;
                      }
                      Debug.Log("InCorrectBumb");
                      App.ui.Animate_PointDown();
                    }
                    if (CurrentOrder == 8) {
                      App.model.currentSession.inventoryCoins += 1;
                      App.ui.PointUp_Animation();
                      CurrentOrder = CurrentOrder + 1;
                      Debug.Log("CorrectBumb");
                      Debug.Log("CurrentOder = " + CurrentOrder);
                      // when nr of points reach the amount od coins in round -> log round data, start new round
                      if (CurrentOrder == OrderAmount) {
                        // // Log data
                        details.sb.AppendFormat("Environment = {0};\t", corsimapName);
                        App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                        OnsetTimeBR = Time.time;
                        BetweenRounds = true;
                        CurrentOrder = 0;
                      }
                    }
                  }
                  // BumperX is never part of a sequence, so every press on it costs a coin while
                  // the total is above zero.
                  if (ContactBlockName == "BumperX") // wrong
                  {
                    if (App.model.currentSession.inventoryCoins > 0) {
                      App.model.currentSession.inventoryCoins -= 1;
                    }
                    App.ui.Animate_PointDown();
                    Debug.Log("InCorrectBumb");
                  }
                }
              };
              break;
            }

            case ChallengeType.AlloOrientationDistal: {
              int discard = 0;
              //landmarkholders.
              AlloDistal distal = FindObjectOfType<AlloDistal>();

              //resetting inventory coins and maxcoins, controller updates CurRound, so it counts from there.
              App.model.currentSession.blockIndex = blockIndex; //next gameblock is aimed at blockindex.
              int ind = App.model.currentSession.blockIndex;
              Debug.Log(ind);

              //getting local LMs
              if (loadedScene.name == "Allocentric_Distal_s") {
                GameObject[] locals = distal.localLandmarkHolderSmall;
                Instantiate(locals[Random.Range(0, locals.Length)]);
                Debug.Log("spawned Local LMS");
              }
              if (loadedScene.name == "Allocentric_Distal_m") {
                GameObject[] locals = distal.localLandmarkHolderMedium;
                Instantiate(locals[Random.Range(0, locals.Length)]);
              }
              if (loadedScene.name == "Allocentric_Distal_l") {
                GameObject[] locals = distal.localLandmarkHolderLarge;
                Instantiate(locals[Random.Range(0, locals.Length)]);
              }

              // déjà vu number of local LMs
              if (App.model.currentSession.blockIndex == 0 || App.model.currentSession.blockIndex == 1) {
                discard = 0;
                details.sb.AppendFormat("NrofLocalLMs= 3;\t");
                Debug.Log("number to destory = " + discard);
              }
              if (App.model.currentSession.blockIndex == 2 || App.model.currentSession.blockIndex == 3) {
                discard = 1;
                details.sb.AppendFormat("NrofLocalLMs= 2;\t");
                Debug.Log("number to destory = " + discard);
              }
              if (App.model.currentSession.blockIndex == 4 || App.model.currentSession.blockIndex == 5) {
                discard = 2;
                details.sb.AppendFormat("NrofLocalLMs= 1;\t");
                Debug.Log("number to destory = " + discard);
              }
              if (App.model.currentSession.blockIndex > 5) {
                discard = 3;
                details.sb.AppendFormat("NrofLocalLMs= 0;\t");
                Debug.Log("number to destory = " + discard);
              }

              /// Remove excess local LMs based on discard (number of local LMs to be removed)
              GameObject[] locallmspawners = GameObject.FindGameObjectsWithTag("LocalLM_spawner");
              GameObject[] presentlocalLM = GameObject.FindGameObjectsWithTag("LocalLM");
              // Assumes at least discard objects tagged LocalLM exist in the scene. Which ones are
              // removed depends on the order FindGameObjectsWithTag returns them.
              for (int d = 0; d < discard; d++) {
                Debug.Log("to destory " + presentlocalLM[d]);
                Debug.Log("lm names= " + presentlocalLM);
                Destroy(presentlocalLM[d]);
              }


              // round.param sets how many distal landmarks are placed. The same indices pick both
              // the landmark holder and its thumbnail holder, so each thumbnail matches the
              // landmark at that position.
              GameObject[] picks = Randomizing.PickRandom(distal.landmarkPrefabs, round.param);
              int[] indices = Randomizing.PickRandomIndices(round.param, distal.landmarkHolders.Length);
              Transform[] landmarkHolders = Randomizing.PickIndices(distal.landmarkHolders, indices);
              Transform[] thumbnailHolders = Randomizing.PickIndices(distal.thumbnailHolders, indices);

              // to make sure pups get a penalty when they are close to the goal
              int penaltyitteration = 0;

              // initial value for full path
              PercentageOfPath = 1.0f;

              GameObject LocationMarker = GameObject.Find("LocationShowIcon");

              /// Instantiates distal landmarks and thumbnails according to picks, and log distal landmark related things
              for (int i = 0; i < picks.Length; i++) {
                GameObject landmark = Instantiate(picks[i]);
                landmark.transform.parent = landmarkHolders[i];
                landmark.transform.localScale = Vector3.one;
                landmark.transform.localPosition = Vector3.zero;
                landmark.transform.localRotation = Quaternion.identity;

                GameObject thumbnail = Instantiate(picks[i]);
                thumbnail.transform.parent = thumbnailHolders[i];
                thumbnail.transform.localScale = Vector3.one;
                thumbnail.transform.localPosition = Vector3.zero;
                thumbnail.transform.localRotation = Quaternion.identity;
                // The thumbnail takes its holder's layer so that a camera culling by layer can
                // show thumbnails apart from the world copies.
                thumbnail.layer = thumbnailHolders[i].gameObject.layer;

                details.sb.AppendFormat("landmark {0} at: {1};\t", landmark.name, indices[i]);
              }

              details.sb.AppendFormat("NrofDistalLM: {0};\t", picks.Length);
              DisableDefaultCameras();

              Target[] goals = CollectTargets();
              Target selected = Randomizing.PickRandom(goals);

              // disable the other start locations
              details.startPos = selected.start.position;
              // Only the chosen start stays active; the parents of all other starts are switched
              // off.
              foreach (Target goal in goals) {
                if (selected != goal) {
                  goal.start.parent.gameObject.SetActive(false);
                }
              }
              SpawnPlayer(selected.start.position);


              ///Distance from Start to Finish.
              float minPathDistance = Vector3.Distance(selected.start.position, selected.target.position);
              details.sb.AppendFormat("MinimalPath = {0};\t", minPathDistance);

              //reset points
              App.model.currentSession.inventoryCoins += 2; //2 points per round
              MaxCoins = 2;
              MaxRounds = 8;



              ShowMinimap();
              SceneUpdate = () => {
                if (PlayState == true) {
                  // Runs every frame while playing, so thumbnail holders are removed as soon as
                  // the round is playable. Once gone, Find returns nothing for them.
                  ExtensionMethods.Destroy(GameObject.Find("ThumbnailHolder-North"));
                  ExtensionMethods.Destroy(GameObject.Find("ThumbnailHolder-South"));
                  ExtensionMethods.Destroy(GameObject.Find("ThumbnailHolder-West"));
                  ExtensionMethods.Destroy(GameObject.Find("ThumbnailHolder-East"));
                  Debug.Log("alwaysdestorying");
                }
                /// Calculates how much of the original path is left, for every frame.
                ///   total path + all the extra distance you traveled - distancetravelled calculated in each round / total path + odd distance.
                if (PercentageOfPath > 0)
                  PercentageOfPath = (4 * minPathDistance + (0) - DistCalc.DistanceTravelled) / (4 * minPathDistance);

                // penaltyitteration runs 0 → 1 → 2, so each threshold is charged only once. The 4x
                // penalty can only follow the 2x one.
                if (penaltyitteration == 0 && DistCalc.DistanceTravelled > (2 * minPathDistance)) {
                  App.model.currentSession.inventoryCoins -= 1;
                  App.ui.Animate_PointDown();
                  penaltyitteration = 1;
                  Debug.Log("first penalty");
                }

                // 4x minimal distance in meters = penalty 2 & place revealing marker
                if (penaltyitteration == 1 && DistCalc.DistanceTravelled > (4 * minPathDistance)) {
                  App.model.currentSession.inventoryCoins -= 1;
                  App.ui.Animate_PointDown();
                  penaltyitteration = 2;
                  Debug.Log("second penalty, spawning marker");

                  //the get close to the finish, position is revealed
                  LocationMarker.transform.position = selected.target.position; //a declared gameobject that spawns in the ending position.
                }

                // when progress is in "Between Rounds" or when player is near the finish the bits from the previous round are destroyed.
                if (Vector3.Distance(player.transform.position, selected.target.position) < 2) {
                  if (BetweenRounds == false) {
                    Destroy(LocationMarker);
                    // Each loop pass also destroys one object tagged LocalLM_spawner, so up to
                    // presentlocalLM.Length spawners are removed.
                    for (int i = 0; i < presentlocalLM.Length; i++) {
                        Destroy(presentlocalLM[i].gameObject);
                        Destroy(i < locallmspawners.Length ? locallmspawners[i] : null);
                    }

                    // logging bits
                    details.sb.AppendFormat("TravelDist = {0};\t", DistCalc.DistanceTravelled);
                    App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());

                    // alert the pups that a round is done
                    if (App.model.currentSession.inventoryCoins == 1) {
                      AudioSystem.PlayTune = "oneCoin";
                    }

                    if (App.model.currentSession.inventoryCoins == 2) {
                      AudioSystem.PlayTune = "twoCoin";
                    }

                    // Stops distance accumulation so the logged TravelDist and the penalties stay
                    // frozen while the round is over.
                    DistCalc.StartDistCalc = false; //stop calculating distances

                    OnsetTimeBR = Time.time; //alert next round is near and start timer for when new round should happen
                    BetweenRounds = true; //condition for opening beteween session screen
                  }
                }
              };
              break;
            }
            case ChallengeType.AlloMap: {
              AlloMapRoom[] targets = CollectAlloRooms();
              int size = round.param;
              Debug.LogFormat("player gets {0} coins", size + 3);
              MaxCoins = 3;
              MaxRounds = 2; // two mazes per round
              int NrofRoadBlocks = 0;
              int NrofRoomsVisit = 0;
              // Coins start at size + 3 and one is lost per room entered, so the total shrinks as
              // the route gets longer. The roadblock penalty comes on top of this.
              App.model.currentSession.inventoryCoins = size + 3;


              //Order rooms so that
              //  indexes go horizontal, starting left - down - to right top, left - down - to right top ... 
              // => NorthEastdown
              targets = targets.OrderBy(t => t.room.position.x).ThenBy(t => -t.room.position.z).ToArray();
              // The integer Random.Range excludes its maximum, so stepX is 1 to size-1 and stepY =
              // size - stepX. Start and target are therefore always size steps apart in total.
              // size must be at least 2.
              int stepX = UnityEngine.Random.Range(1, size);
              int stepY = size - stepX;
              // This bound keeps startX + stepX inside 0..size-1. Example: size 4, stepX 1 gives
              // startX in 0..2 and startY fixed at 0, because stepY is 3.
              int startX = UnityEngine.Random.Range(0, size - stepX);
              int startY = UnityEngine.Random.Range(0, size - stepY);

              // randomly switch directions for source and target
              if (UnityEngine.Random.value < 0.5f) {
                stepX = -stepX;
                // Mirrors the start when the step is negated, so the target stays inside the grid.
                // Example: size 4, startX 0, stepX -3 becomes startX 3, with the target at x 0.
                startX = size - 1 - startX;
                //8- startpos means direction change, compensate :'-(
              }
              if (UnityEngine.Random.value < 0.5f) {
                stepY = -stepY;
                startY = size - 1 - startY;
              }
              targets[startX + size * startY].type = AlloRoomType.Player;
              targets[startX + stepX + size * (startY + stepY)].type = AlloRoomType.Target;

              // place roadblocks
              // This is easy because only one way is the shortest path
              FillRooms(targets, size, AlloRoomType.Minotaur, size - 2);
              FillRooms(targets, size, AlloRoomType.Landmark, 4 * (size - 2));

              // Shares no state with the landmarkSelection field. Because nextLandmarkIndex is
              // incremented before use, the first landmark reads index 2.
              int[] landmarkSelection = Randomizing.PickRandomIndices(Content.alloMapLandmarkCount, Content.alloMapLandmarkCount);
              int nextLandmarkIndex = 1;
              details.sb.Append("rooms:");
              foreach (AlloMapRoom room in targets) {
                switch (room.type) {
                  case AlloRoomType.Player:
                    details.sb.Append("[Player]");
                    details.startPos = room.playerStart.position;
                    SpawnPlayer(room.playerStart.position);
                    Debug.LogFormat("Allo map mode {0}", round.mapMode);
                    // Parenting the start marker to the player makes the marker follow the player
                    // on the minimap. In SplitscreenHidePlayer it stays at the spawn point
                    // instead.
                    if (round.mapMode != MapMode.SplitscreenHidePlayer)
                      room.playerStart.parent = player.transform;
                    // Turning off the hitbox of the spawn room means the player is not charged for
                    // the room they start in.
                    room.hitBox.enabled = false; //to make sure the camera stays active when spawned into room with maze
                    break;
                  case AlloRoomType.Target:
                    details.sb.Append("[Target]");
                    break;
                  case AlloRoomType.Landmark:
                    string mapuseLandmarkPath = string.Format("Landmarks/Allocentric_MapUse/Landmark_{0}",
                                                              landmarkSelection[++nextLandmarkIndex]);
                    ReplaceAllTextures(room.landmark, mapuseLandmarkPath);
                    details.sb.AppendFormat("[Landmark {0}]", nextLandmarkIndex);
                    Debug.Log(landmarkSelection[nextLandmarkIndex]);
                    break;
                  case AlloRoomType.Minotaur:
                    details.sb.Append("[Roadblock]");
                    ReplaceAllTextures(room.landmark, "Landmarks/Allocentric_MapUse/RoadBlock");
                    break;
                  default:
                    details.sb.Append("[Empty]");
                    break;
                }
                room.playerStart.gameObject.SetActive(room.type == AlloRoomType.Player);
                room.targetDot.gameObject.SetActive(room.type == AlloRoomType.Target);
                room.landmark.gameObject.SetActive(room.type == AlloRoomType.Landmark
                                                   || room.type == AlloRoomType.Minotaur);
              }
              details.sb.Append("\t");
              DisableDefaultCameras();
              switch (round.mapMode) {
                case MapMode.None: {
                  ShowGame();
                  MapViewMode = "None";
                  break;
                }
                case MapMode.MinimapFirst: {
                  ShowMinimap();
                  // start game without player attached, and spawn him when pressing start button in minimap

                  player.SetActive(true);
                  // turn of controls, and turn back on when spawned.
                  fpsscript = GameObject.Find("FPSController(Clone)").GetComponent<FirstPersonController>();
                  fpsscript.lockmovement();

                  MapViewMode = "MinimapFirst";
                  break;
                }
                case MapMode.Splitscreen: {
                  ShowSplitscreen();
                  MapViewMode = "Splitscreen";
                  break;
                }
                case MapMode.SplitscreenHidePlayer: {
                  ShowSplitscreen();
                  MapViewMode = "SplitscreenHidePlayer";
                  break;
                }
              }

              //gameplay instructions in the game
              App.ui.MapUse_instructions();

              // when two collide --> record the contact name, make sure you don't collide twice for the same target
              PlayerCollisionReporter reporter = player.GetComponent<PlayerCollisionReporter>();
              reporter.OnCollision +=
                (c) => {
                  foreach (var room in targets) {
                    if (room.hitBox == c) // check which room was hit
                    {
                      Debug.Log("hit room : -1 coin");
                      // - a coin
                      if (App.model.currentSession.inventoryCoins > 0) {
                        App.model.currentSession.inventoryCoins--;
                        NrofRoomsVisit++;
                        // so that 3 means no penalties, 2 means not all penalties yet, popup means the first pup
                        if (App.model.currentSession.inventoryCoins < 3) {
                          if (room.type != AlloRoomType.Target) {
                            App.ui.Animate_PointDown_silent();
                          }
                        }
                      }
                      // an additional coin at a road block
                      if (room.type == AlloRoomType.Minotaur) {
                        Debug.Log("BAM! Minotaur! -2 coins");
                        if (App.model.currentSession.inventoryCoins > 0) {
                          App.ui.Animate_PointDown();
                          App.model.currentSession.inventoryCoins--;
                          NrofRoadBlocks++;
                          App.ui.Animate_PointDown();
                        }
                      }
                      // clean up for the next maps
                      else {
                        if (room.type == AlloRoomType.Target) {
                          App.ui.PointUp_Animation();
                          details.sb.AppendFormat("NRofRoomsVisited= {0};\t", NrofRoomsVisit);
                          details.sb.AppendFormat("NRofRoadBlocksVisited = {0};\t", NrofRoadBlocks);
                          App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                          NrofRoadBlocks = 0;
                          NrofRoomsVisit = 0;
                          OnsetTimeBR = Time.time;
                          BetweenRounds = true;
                        }
                      }
                      // Disabling the hit collider means each room is charged at most once per
                      // round.
                      if (c != null) {
                        c.enabled = false;
                      }
                    }
                  }
                };
              break;
            }

            case ChallengeType.EgoNavigation: {
              int NrofDeadEndsVisit = 0;
              DisableDefaultCameras();

              // spawns random mazemap in no land mark condition, returns the walkpath
              Transform[] waypoints;
              InitEgoNavigationMap(false, mapName, out waypoints);

              //coins are in the half cells, so (the square diameter)/2
              MaxCoins = (waypoints.Length - 1) / 2;
              Debug.Log("MaxCoins =" + MaxCoins);
              MaxRounds = 2;

              PlayerCollisionReporter reporter = player.GetComponent<PlayerCollisionReporter>();
              reporter.OnCollision +=
                (c) => {
                  // when player reaches finish -> log round data, start new round
                  if (c.name == "Finish") {
                    details.sb.AppendFormat("LandMarks = off;\t");
                    details.sb.AppendFormat("NrofDeadEnds = {0};\t", NrofDeadEndsVisit);
                    details.sb.AppendFormat("Environment = {0};\t", mapName);
                    App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                    NrofDeadEndsVisit = 0;
                    OnsetTimeBR = Time.time;
                    BetweenRounds = true;
                    // Destroying the collider objects means Finish, Coin and WrongWay each trigger
                    // once per round.
                    Destroy(c.gameObject);
                  }
                  // when player finds coin, give extra coin
                  else if (c.name == "Coin") {
                    Debug.Log("found coin: +1 coin");
                    App.model.currentSession.inventoryCoins++;
                    Destroy(c.gameObject);
                    App.ui.PointUp_Animation();
                  }
                  // when player visits a deadend, take away a point.
                  else if (c.tag == "WrongWay") {
                    NrofDeadEndsVisit++;
                    Debug.Log("wrong way: -1 coin");
                    Debug.Log("name of dead end =" + c.gameObject.name);
                    if (App.model.currentSession.inventoryCoins > 0) {
                      App.model.currentSession.inventoryCoins--;
                      App.ui.Animate_PointDown();
                    }
                    Destroy(c.gameObject);
                  }
                };
              // start the game with the online preview of the path
              StartCoroutine(ShowPathPreview(waypoints, waypoints.Length * 4, ShowGame));
              break;
            }

            case ChallengeType.EgoOrientation: {
              DisableDefaultCameras();
              CreateOrimap(mapName);

              //20 extra coins 
              MaxCoins = 10;
              // but the game has two phases, so each rounds gives 10 coins
              MaxRounds = 2;
              //start the GameDirectorscript
              OriManager.RunManager = true;
              OriManager.gamestate = OriManager.OriState.Free;

              //reset measurementlog string
              OriManager.measurementLog = string.Empty;

              ShowGame();

              //player facing posters
              GameObject EgoOrilineObj = GameObject.Find("PointingStick");
              EgoOrilineObj.transform.position = GameObject.Find("FPSController(Clone)").transform.position;
              EgoOrilineObj.transform.parent = player.transform;

              PlayerCollisionReporter reporter = player.GetComponent<PlayerCollisionReporter>();
              reporter.OnCollision +=
                (c) => {
                  // when player reaches the end -> log round data, start next round
                  if (c.name == "Ender") {
                    OriManager.CalculateAverageDeviations();
                    Debug.Log("Eindig het Level");
                    details.sb.AppendFormat("Environment = {0};\t", mapName);
                    details.sb.AppendFormat("MeanPointingDev = {0};\t", Log.LogAVPointDev);
                    details.sb.AppendFormat("{0}", OriManager.measurementLog);

                    App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                    OnsetTimeBR = Time.time;
                    BetweenRounds = true;
                    OriManager.RunManager = false;
                    Destroy(c.gameObject);
                  }
                  // when player presses space at a measuring station, Measurephase is active
                  if (c.name == "MeasuringPoint") {
                    Debug.Log("Measure Phase");
                    OriManager.inmeasuringphase = true;
                    OriManager.gamestate = OriManager.OriState.InitiateMeasure;
                    Destroy(c.gameObject);
                  }
                  // hide poster directions at second measuring point
                  if (c.name == "DirectionHider") {
                    OriManager.HideDirectionArrows();
                    Destroy(c.gameObject);
                  }
                };
              break;
            }

            case ChallengeType.EgoNavigationLandmarks: {
              int NrofDeadEndsVisit = 0;

              // The scramble picked shares its index with the demo map, so each demo map pairs
              // with its own scrambled counterpart.
              string scrambledmapName = challenge.scrambles[round.mapSetIndex].scramblesceneNames[PickmapInt];
              // LMDemoEgoNavigationMap reads this field. It must be set before both the demo build
              // and the rebuild so they draw from the same selection.
              landmarkSelection = Randomizing.PickRandomIndices(Content.egoLandmarkCount, Content.egoLandmarkCount);
              Debug.Log("ini load map demo =" + mapName);
              Debug.Log("ini load map play =" + scrambledmapName);
              Debug.Log("de demo phase");

              Transform[] waypoints;
              LMDemoEgoNavigationMap(true, mapName, out waypoints);
              // Phase order: the preview ends and DestroyDemoBloks sets phase 1. Phase 1 rebuilds
              // from the scrambled map and moves to 2. Phase 2 calls ShowGame once and returns to
              // 0, after which this callback does nothing.
              SceneUpdate = () => {
                /// Changes the map after the demo phase, so that path randomization (what happens after demo) can work properly.
                /// Then changes the phasestate.
                if (EgoLMphase == 1) {
                  Debug.Log(" de rebuild phase");
                  Debug.Log("rebuild load map demo =" + mapName);
                  Debug.Log("rebuild load map play =" + scrambledmapName);

                  LMDemoEgoNavigationMap(true, scrambledmapName, out waypoints);

                  //coins are in the half cells, so (the square diameter)/2
                  MaxCoins = (waypoints.Length - 1) / 2;
                  MaxRounds = 2;
                  EgoLMphase = 2;
                }
                if (EgoLMphase == 2) {
                  ShowGame();

                  Debug.Log("playphase load map demo =" + mapName);
                  Debug.Log("playphase load map play =" + scrambledmapName);

                  EgoLMphase = 0;
                }
              };
              DisableDefaultCameras();

              // when two collide, check which and act accordingly + record contact
              PlayerCollisionReporter reporter = player.GetComponent<PlayerCollisionReporter>();
              reporter.OnCollision +=
                (c) => {
                  // when player reaches finish -> log round data, start new round
                  if (c.name == "Finish") {
                    details.sb.AppendFormat("LandMarks = on;\t");
                    details.sb.AppendFormat("NrofDeadEnds = {0};\t", NrofDeadEndsVisit);
                    details.sb.AppendFormat("RealEnvironment = {0};\t", scrambledmapName);
                    details.sb.AppendFormat("DemoEnvironment = {0};\t", mapName);
                    App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
                    NrofDeadEndsVisit = 0;
                    OnsetTimeBR = Time.time;
                    BetweenRounds = true;
                    Destroy(c.gameObject);
                  }
                  // when player finds coin, give extra coin
                  else if (c.name == "Coin") {
                    Debug.Log("found coin: +1 coin");
                    App.model.currentSession.inventoryCoins++;
                    Destroy(c.gameObject);
                    App.ui.PointUp_Animation();
                  }
                  // when player visits a deadend, take away a point.
                  else if (c.tag == "WrongWay") {
                    Debug.Log("wrong way: -1 coin");
                    Debug.Log("name of dead end =" + c.gameObject.name);
                    NrofDeadEndsVisit++;
                    if (App.model.currentSession.inventoryCoins > 0) {
                      App.model.currentSession.inventoryCoins--;
                      App.ui.Animate_PointDown();
                    }
                    Destroy(c.gameObject);
                  }
                };
              // The demo map is previewed, and only once the preview ends are the demo blocks
              // removed and the play map built.
              StartCoroutine(ShowPathPreview(waypoints, waypoints.Length * 4, DestroyDemoBloks));
              break;
            }
          }
          // Gives the round a logged detail string from the moment it loads. The task handlers
          // above overwrite it when the round finishes.
          App.model.currentSession.roundDetails = string.Format("appversion: {0};\tscene: {1};\tparam: {2};\tmapmode: {3};\tstartpos: {4};\t {5};", details.appversion, details.scene, details.param, details.mapmode, details.startPos, details.sb.ToString());
        }
      )
    );
  }

  void CreateOrimap(string mapName) {
    OriLoadout obj = FindObjectOfType<OriLoadout>();

    // extend LogLevel with environment dependency
    Log.LogLevel += "_" + mapName;

    GameObject currentPrefab = Spawn(obj.OristartPrefab, obj.transform);

    SpawnPlayer(currentPrefab.transform.Find("PlayerStartLocation").position);

    // get starting direction
    player.transform.rotation = currentPrefab.transform.Find("PlayerStartLocation").rotation;
    Transform currentAttachPoint = currentPrefab.transform.Find("Attach");

    // spawn walls depending on the maze signature
    for (int i = 0; i < mapName.Length; i++) {
      switch (mapName[i]) {
        case 'R': {
          currentPrefab = SpawnAt(currentAttachPoint, obj.OriRightPrefab, obj.transform);
          currentAttachPoint = currentPrefab.transform.Find("Attach");
          break;
        }
        case '=': {
          currentPrefab = SpawnAt(currentAttachPoint, obj.OristraightPrefab, obj.transform);
          currentAttachPoint = currentPrefab.transform.Find("Attach");
          break;
        }
        case 'L': {
          currentPrefab = SpawnAt(currentAttachPoint, obj.OriLeftPrefab, obj.transform);
          currentAttachPoint = currentPrefab.transform.Find("Attach");
          break;
        }
        //spawns measuring point (enable wall when dist inbetween markers).
        case '0': {
          currentPrefab = SpawnAt(currentAttachPoint, obj.OriMeasurePointPrefab, obj.transform);
          currentAttachPoint = currentPrefab.transform.Find("Attach");
          break;
        }
      }
      OriManager.resetToOpague = true;
    }

    currentPrefab = SpawnAt(currentAttachPoint, obj.OrifinishPrefab, obj.transform);

    if (GameObject.Find("PrefabEditor")) {
      Debug.Log("detected the object");
    }
  }

  void InitCorsiBlocks(string mapName) {
    Corsi_Init obj = FindObjectOfType<Corsi_Init>();
    for (int i = 0; i < mapName.Length; i++) {
      switch (mapName[i]) {
        case '1': {
          // Character i of mapName goes to CorsiLocs[i], so the string's length must not exceed
          // the number of locations. Characters other than '1' to '9' and 'x' leave that location
          // empty.
          SpawnAt(obj.CorsiLocs[i], obj.Order1, obj.CorsiLocs[i]);
          break;
        }
        case '2': {
          SpawnAt(obj.CorsiLocs[i], obj.Order2, obj.CorsiLocs[i]);
          break;
        }
        case '3': {
          SpawnAt(obj.CorsiLocs[i], obj.Order3, obj.CorsiLocs[i]);
          break;
        }
        case '4': {
          SpawnAt(obj.CorsiLocs[i], obj.Order4, obj.CorsiLocs[i]);
          break;
        }
        case '5': {
          SpawnAt(obj.CorsiLocs[i], obj.Order5, obj.CorsiLocs[i]);
          break;
        }
        case '6': {
          SpawnAt(obj.CorsiLocs[i], obj.Order6, obj.CorsiLocs[i]);
          break;
        }
        case '7': {
          SpawnAt(obj.CorsiLocs[i], obj.Order7, obj.CorsiLocs[i]);
          break;
        }
        case '8': {
          SpawnAt(obj.CorsiLocs[i], obj.Order8, obj.CorsiLocs[i]);
          break;
        }
        case '9': {
          SpawnAt(obj.CorsiLocs[i], obj.Order9, obj.CorsiLocs[i]);
          break;
        }
        case 'x': {
          SpawnAt(obj.CorsiLocs[i], obj.Orderx, obj.CorsiLocs[i]);
          break;
        }
      }
    }
  }

  void InitEgoNavigationMap(bool showLandmarks, string mapName, out Transform[] waypoints) {
    EgoDecisions obj = FindObjectOfType<EgoDecisions>();


    int[] landmarkSelection = Randomizing.PickRandomIndices(Content.egoLandmarkCount, Content.egoLandmarkCount);
    int nextLandmarkIndex = 1;
    var waypointList = new List<Transform>();
    // extend LogLevel with environment dependency
    Log.LogLevel += "_" + mapName;


    GameObject currentPrefab = Spawn(obj.startPrefab, obj.transform);
    waypointList.Add(currentPrefab.transform.Find("Waypoint"));
    SpawnPlayer(currentPrefab.transform.Find("Start_Location").position);
    player.transform.rotation = currentPrefab.transform.Find("Start_Location").rotation;
    Transform currentAttachPoint = currentPrefab.transform.Find("Attach1");

    /// Function that allows for naming of the dead end corridor at every from start to finish
    /// so that playervisits to this particular corridor can be correctly mapped to this part of the path.
    System.Action<GameObject> nameDeadEndCorridorsforGoalReconstruction = (go) => {
      if (showLandmarks) {
        string name = string.Format("Landmarks/Egocentric_DecisionPoint/Landmark_Rect{0}",
                                    landmarkSelection[++nextLandmarkIndex]);
        ReplaceAllTextures(go.transform.Find("Landmark"), name);
      }
      if (!showLandmarks) {
        go.transform.Find("Landmark").gameObject.SetActive(false);
      }
    };

    /// Spawn maze
    for (int i = 0; i < mapName.Length; i++) {
      Debug.Log(i);
      switch (mapName[i]) {
        case 'R': {
          currentPrefab = SpawnAt(currentAttachPoint, obj.junctionPrefab, obj.transform);
          waypointList.Add(currentPrefab.transform.Find("Waypoint"));
          nameDeadEndCorridorsforGoalReconstruction.Invoke(currentPrefab);
          GameObject DeadEndRight = SpawnAt(currentPrefab.transform.Find("Attach1"), obj.deadEndPrefab, obj.transform);
          currentPrefab = SpawnAt(currentPrefab.transform.Find("Attach2"), obj.straightPrefab, obj.transform);
          waypointList.Add(currentPrefab.transform.Find("Waypoint"));
          currentAttachPoint = currentPrefab.transform.Find("Attach1");
          Debug.Log("r" + i);

          // Depends on child 5 of the dead-end prefab being the corridor object. Its new name,
          // such as "r3", ties a dead-end visit to junction index 3 in mapName.
          DeadEndRight.transform.GetChild(5).name = "r" + i;
          Debug.Log("renamed corr to: r" + i);
          break;
        }
        case '=': {
          currentPrefab = SpawnAt(currentAttachPoint, obj.straightPrefab, obj.transform);
          waypointList.Add(currentPrefab.transform.Find("Waypoint"));
          currentAttachPoint = currentPrefab.transform.Find("Attach1");
          break;
        }
        case 'L': {
          currentPrefab = SpawnAt(currentAttachPoint, obj.junctionPrefab, obj.transform);
          waypointList.Add(currentPrefab.transform.Find("Waypoint"));
          nameDeadEndCorridorsforGoalReconstruction.Invoke(currentPrefab);
          GameObject DeadEndLeft = SpawnAt(currentPrefab.transform.Find("Attach2"), obj.deadEndPrefab, obj.transform);
          currentPrefab = SpawnAt(currentPrefab.transform.Find("Attach1"), obj.straightPrefab, obj.transform);
          waypointList.Add(currentPrefab.transform.Find("Waypoint"));
          currentAttachPoint = currentPrefab.transform.Find("Attach1");
          Debug.Log("l" + i);
          DeadEndLeft.transform.GetChild(5).name = "l" + i;
          Debug.Log("renamed corr to: l" + i);
          break;
        }
      }
    }
    currentPrefab = SpawnAt(currentAttachPoint, obj.finishPrefab, obj.transform);
    waypointList.Add(currentPrefab.transform.Find("Waypoint"));
    // Also runs on the finish prefab; with landmarks on it needs a "Landmark" child there too.
    nameDeadEndCorridorsforGoalReconstruction.Invoke(currentPrefab); //make sure this function doesn't yell about a missing landmark in the finish prefab, because the naiming of dead end still works.

    waypoints = waypointList.ToArray();
  }

  void LMDemoEgoNavigationMap(bool showLandmarks, string mapName, out Transform[] waypoints) {
    EgoDecisions obj = FindObjectOfType<EgoDecisions>();

    int nextLeftLandmarkIndex = 0;
    int nextRightLandmarkIndex = 0;
    var waypointList = new List<Transform>();

    // extend LogLevel with environment dependency
    Log.LogLevel += "_" + mapName;

    // start
    GameObject currentPrefab = Spawn(obj.startPrefab, obj.transform);
    waypointList.Add(currentPrefab.transform.Find("Waypoint"));
    SpawnPlayer(currentPrefab.transform.Find("Start_Location").position);
    player.transform.rotation = currentPrefab.transform.Find("Start_Location").rotation;
    Transform currentAttachPoint = currentPrefab.transform.Find("Attach1");

    int LMrcount = 0;
    int LMlcount = 0;
    //random landmarkselection depending on the nuber of R and or L junctions.
    for (int i = 0; i < mapName.Length; i++) {
      if (mapName[i].ToString() == "R") LMrcount++;
    }
    for (int i = 0; i < mapName.Length; i++) {
      if (mapName[i].ToString() == "L") LMlcount++;
    }
    Debug.Log("numberofRs " + LMrcount);
    Debug.Log("numberofLs " + LMlcount);

    // Left junctions draw from selection slots 20–32, right junctions from 0–12, and the finish
    // from 45. Since the selection holds distinct values, left, right and finish landmarks never
    // repeat. A map may have at most 13 'L' and 13 'R' junctions.
    int[] preLMleftpicks = { landmarkSelection[20], landmarkSelection[21], landmarkSelection[22], landmarkSelection[23], landmarkSelection[24], landmarkSelection[25], landmarkSelection[26],
        landmarkSelection[27], landmarkSelection[28], landmarkSelection[29], landmarkSelection[30], landmarkSelection[31], landmarkSelection[32] };
    int[] LMleftpicks = new int[LMlcount];
    for (int i = 0; i < LMlcount; i++) {
      LMleftpicks[i] = preLMleftpicks[i];
    }
    // Shuffling only the used picks changes the order landmarks appear along the route, not which
    // landmarks are chosen.
    Shuffle(LMleftpicks);
    Debug.Log("LMLeftpicksize  = " + LMleftpicks.Length);

    int[] preLMrightpicks = { landmarkSelection[0], landmarkSelection[1], landmarkSelection[2], landmarkSelection[3], landmarkSelection[4], landmarkSelection[5], landmarkSelection[6],
        landmarkSelection[7], landmarkSelection[8], landmarkSelection[9], landmarkSelection[10], landmarkSelection[11], landmarkSelection[12] };
    int[] LMrightpicks = new int[LMrcount];
    for (int i = 0; i < LMrcount; i++) {
      LMrightpicks[i] = preLMrightpicks[i];
    }

    Shuffle(LMrightpicks);
    Debug.Log("LMrightpicksize  = " + LMrightpicks.Length);

    /// Function that allows for naming of the dead end corridor at every from start to finish
    /// so that playervisits to this particular corridor can be correctly mapped to this part of the path.
    System.Action<GameObject> LMleftcorridorform = (go) => {
      if (showLandmarks) {
        string name = string.Format("Landmarks/Egocentric_DecisionPoint/Landmark_Rect{0}",
                                    LMleftpicks[nextLeftLandmarkIndex]);
        ReplaceAllTextures(go.transform.Find("Landmark"), name);
        // Records each landmark in route order, prefixed by side. A '|' is appended after each
        // full map so consecutive builds can be told apart.
        Log.LogNameLMsatJunctions += "L_" + LMleftpicks[nextLeftLandmarkIndex] + ":";
        nextLeftLandmarkIndex++;
      }
      if (!showLandmarks) {
        go.transform.Find("Landmark").gameObject.SetActive(false);
      }
    };

    /// Function that allows for naming of the dead end corridor at every from start to finish
    /// so that playervisits to this particular corridor can be correctly mapped to this part of the path.
    System.Action<GameObject> LMrightcorridorform = (go) => {
      if (showLandmarks) {
        string name = string.Format("Landmarks/Egocentric_DecisionPoint/Landmark_Rect{0}",
                                    LMrightpicks[nextRightLandmarkIndex]);
        ReplaceAllTextures(go.transform.Find("Landmark"), name);
        Log.LogNameLMsatJunctions += "R_" + LMrightpicks[nextRightLandmarkIndex] + ":";
        nextRightLandmarkIndex = nextRightLandmarkIndex + 1;
      }
      if (!showLandmarks) {
        go.transform.Find("Landmark").gameObject.SetActive(false);
      }
    };

    /// Function that allows for naming of the dead end corridor at every from start to finish
    /// so that playervisits to this particular corridor can be correctly mapped to this part of the path.
    System.Action<GameObject> landmarkandwaypointform = (go) => {
      if (showLandmarks) {
        string name = string.Format("Landmarks/Egocentric_DecisionPoint/Landmark_Rect{0}",
                                    landmarkSelection[45]);
        ReplaceAllTextures(go.transform.Find("Landmark"), name);
      }
      if (!showLandmarks) {
        go.transform.Find("Landmark").gameObject.SetActive(false);
      }
    };

    /// Spawn maze
    for (int i = 0; i < mapName.Length; i++) {
      switch (mapName[i]) {
        case 'R': {
          currentPrefab = SpawnAt(currentAttachPoint, obj.junctionPrefab, obj.transform);
          waypointList.Add(currentPrefab.transform.Find("Waypoint"));
          LMrightcorridorform.Invoke(currentPrefab);
          GameObject DeadEndRight = SpawnAt(currentPrefab.transform.Find("Attach1"), obj.deadEndPrefab, obj.transform);
          currentPrefab = SpawnAt(currentPrefab.transform.Find("Attach2"), obj.straightPrefab, obj.transform);
          waypointList.Add(currentPrefab.transform.Find("Waypoint"));
          currentAttachPoint = currentPrefab.transform.Find("Attach1");
          Debug.Log("r" + i);
          DeadEndRight.transform.GetChild(5).name = "r" + i;
          Debug.Log("renamed corr to: r" + i);
          break;
        }
        case '=': {
          currentPrefab = SpawnAt(currentAttachPoint, obj.straightPrefab, obj.transform);
          waypointList.Add(currentPrefab.transform.Find("Waypoint"));
          currentAttachPoint = currentPrefab.transform.Find("Attach1");
          break;
        }
        case 'L': {
          currentPrefab = SpawnAt(currentAttachPoint, obj.junctionPrefab, obj.transform);
          waypointList.Add(currentPrefab.transform.Find("Waypoint"));
          LMleftcorridorform.Invoke(currentPrefab);
          GameObject DeadEndLeft = SpawnAt(currentPrefab.transform.Find("Attach2"), obj.deadEndPrefab, obj.transform);
          currentPrefab = SpawnAt(currentPrefab.transform.Find("Attach1"), obj.straightPrefab, obj.transform);
          waypointList.Add(currentPrefab.transform.Find("Waypoint"));
          currentAttachPoint = currentPrefab.transform.Find("Attach1");
          Debug.Log("l" + i);
          DeadEndLeft.transform.GetChild(5).name = "l" + i;
          Debug.Log("renamed corr to: l" + i);
          break;
        }
      }
    }
    currentPrefab = SpawnAt(currentAttachPoint, obj.finishPrefab, obj.transform);
    waypointList.Add(currentPrefab.transform.Find("Waypoint"));
    landmarkandwaypointform.Invoke(currentPrefab);

    //seperates end of oute sequences
    Log.LogNameLMsatJunctions += "|";

    waypoints = waypointList.ToArray();
  }

  public void ShowMinimap() {
    App.ui.Show(UIPage.Minimap);
    Camera playerCamera = player.GetComponentInChildren<Camera>();
    // Full-screen rects undo any split-screen layout from an earlier round.
    playerCamera.rect = minimapCamera.rect = new Rect(0f, 0f, 1f, 1f); 
    minimapCamera.gameObject.SetActive(true);
    minimapCamera.orthographicSize = App.model.minimapCameraSize;
    player.SetActive(false);
    PlayState = false;

    // Show cursor in the minimap view
    Cursor.lockState = CursorLockMode.None;
    Cursor.visible = true;
  }

  public void ShowGame() {
    App.ui.Show(UIPage.Gameplay);
    Camera playerCamera = player.GetComponentInChildren<Camera>();
    playerCamera.rect = minimapCamera.rect = new Rect(0f, 0f, 1f, 1f);
    minimapCamera.gameObject.SetActive(false);

    levelStartTime = Time.realtimeSinceStartup;
    player.SetActive(true);
    PlayState = true;

    // Hide cursor (and lock it to the game window) during gameplay
    Cursor.lockState = CursorLockMode.Locked;
    Cursor.visible = false;
  }

  public void ShowSplitscreen() {
    App.ui.Show(UIPage.Gameplay);
    Camera playerCamera = player.GetComponentInChildren<Camera>();
    // Player view takes the top half and the minimap the bottom half of the screen.
    playerCamera.rect = new Rect(0f, 0.5f, 1f, 0.5f);
    minimapCamera.rect = new Rect(0f, 0f, 1f, 0.5f);
    minimapCamera.gameObject.SetActive(true);
    minimapCamera.orthographicSize = App.model.minimapCameraSize;
    levelStartTime = Time.realtimeSinceStartup;
    player.SetActive(true);

    // Hide cursor (and lock it to the game window) during gameplay
    Cursor.lockState = CursorLockMode.Locked;
    Cursor.visible = false;
  }

  IEnumerator ShowPathPreview(Transform[] points, float duration, System.Action onComplete) {
    App.ui.Show(UIPage.DemoHUD);

    // Hide cursor (and lock it to the game window) during gameplay
    Cursor.lockState = CursorLockMode.Locked;
    Cursor.visible = false;

    GameObject camObj = new GameObject("PreviewCamera");
    Camera camera = camObj.AddComponent<Camera>();
    // Depth 1 draws this camera over the default-depth cameras during the preview.
    camera.depth = 1;

    float time = 0;
    while (time < duration) {
      float t = time / duration;
      // Maps overall progress onto the segments between waypoints. Example: 7 points at t 0.5
      // gives gt 3, which is the start of segment 3→4. The clamp keeps the final frame on the last
      // point.
      float gt = (points.Length - 1) * t;

      int gi = Mathf.FloorToInt(gt);
      Transform left = points[gi];
      Transform right = points[Mathf.Clamp(gi + 1, 0, points.Length - 1)];
      float lt = Mathf.Repeat(gt, 1);

      camera.transform.position = Vector3.Lerp(left.position, right.position, lt);
      camera.transform.rotation = Quaternion.Slerp(left.rotation, right.rotation, lt);

      yield return new WaitForEndOfFrame();
      // time advances by scaled deltaTime, so a paused game (timeScale 0) also pauses the preview.
      time += Time.deltaTime;
    }
    yield return new WaitForSeconds(2.0f);
    Destroy(camObj);

    onComplete();
  }

  public void AbortGame() {
    PlayState = false;


    //Destroy Cameras
    if (GameObject.Find("PreviewCamera")) {
      // Stops the preview coroutine before its onComplete can start a game after the abort. It
      // also stops any other coroutine on this controller, including a pending scene load.
      StopAllCoroutines();
      Destroy(GameObject.Find("PreviewCamera"));
      Debug.Log("Destroyed Preview Camera");
    }

    //Destroy Local LMS Holder and local landmarks
    GameObject[] locallms = GameObject.FindGameObjectsWithTag("LocalLM");
    foreach (GameObject locallm in locallms) {
      Destroy(locallm);
    }
    // Destroys only the first object found with this tag.
    Destroy(GameObject.FindGameObjectWithTag("LocalLM_spawner")); // relies purely on it being there to get deleted


    //Destroy everything else
    SceneUpdate = null;
    player.SetActive(false);
    // SceneUpdate is cleared first so no per-frame task logic runs against a scene being unloaded.
    SceneManager.UnloadScene(loadedScene.buildIndex);
  }

  private SessionResult GetSessionResult() {
    Session session = App.model.currentSession;
    int coinCount = 0;

    // Tally up the coins collected in each round
    foreach (int coins in session.roundResults) {
      coinCount += coins;
    }

    // Calculate performance and determine whether the pup has passed the session
    float percentage = (float)coinCount / session.maxCoinCount;
    SessionResult sessionResult = new SessionResult() {
      coinCount = coinCount,
      percentage = percentage,
      passed = percentage >= 0.75f
    };
    return sessionResult;
  }

  /// <summary>
  /// Logs the round result and moves on to the next round, or shows the session results.
  /// </summary>
  /// <param name="coins">Coins collected in the round.</param>
  /// <param name="maxcoins">Maximum coins of the round.</param>
  void CompleteRound(int coins, int maxcoins) {
    Debug.Log("running_completeround");

    // Cleared first so no task callback runs against a round that is already being scored.
    SceneUpdate = null;
    player.SetActive(false);

    Session session = App.model.currentSession;
    ChallengeBlock block = App.model.currentChallenge.blocks[session.blockIndex];

    // Upload the round results to the database
    App.service.LogResult(App.model.currentUser.token, (int)App.model.currentChallenge.type,
                          session.blockIndex, session.roundIndex, Time.realtimeSinceStartup - levelStartTime,
                          coins, session.roundDetails, () => { });

    //sends the logdata to a textfile
    DirectoryHandler.WriteLogDataInput = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\n", App.model.currentUser.token, (int)App.model.currentChallenge.type, session.blockIndex, session.roundIndex, Time.realtimeSinceStartup - levelStartTime, coins, session.roundDetails);
    DirectoryHandler.WriteLogData(DirectoryHandler.WriteLogDataInput);
    Debug.Log("wat er naar de log gaat is " + session.roundDetails);


    // Add the current performance to the session
    session.roundResults.Add(coins);
    session.maxCoinCount += maxcoins;
    session.roundIndex++;

    ///"sub-session" section, there is two taskphases, A and B, so the next round changes from training to actual task.
    /// The game starts at the trainingphase, the split here switches to the task, and indicates when its the end of the session.
    if (session.roundIndex < block.rounds.Length) {
      Navigate(App.model.currentChallenge, session.blockIndex, session.roundIndex);
    } else {
      SessionResult result = GetSessionResult();
      if (result.passed) {
        // increase number of blocks completed for this challenge on the user
        int challengeIndex = (int)App.model.currentChallenge.type;
        User user = App.model.currentUser;
        // Capped at the number of blocks, so passing the last block does not point past the end.
        // Example: passing block 2 of 5 gives 3.
        int bestblock = Mathf.Min(session.blockIndex + 1, App.model.currentChallenge.blocks.Length);
        // Taking the max means replaying an earlier block never lowers stored progress.
        int mybestblock = Mathf.Max(bestblock, user.blockProgress[challengeIndex]);

        user.blockProgress[challengeIndex] = mybestblock;
        Debug.Log("variable bestblock = " + mybestblock);
        Debug.Log("variable challengeIndex = " + challengeIndex);

        // Used to set the highest gameblock in the session.txt file
        if (challengeIndex == 0) {
          DirectoryHandler.BPelement1 = mybestblock;
        }
        if (challengeIndex == 1) {
          DirectoryHandler.BPelement2 = mybestblock;
        }
        if (challengeIndex == 2) {
          DirectoryHandler.BPelement3 = mybestblock;
        }
        if (challengeIndex == 3) {
          DirectoryHandler.BPelement4 = mybestblock;
        }
        if (challengeIndex == 4) {
          DirectoryHandler.BPelement5 = mybestblock;
        }
        if (challengeIndex == 5) {
          DirectoryHandler.BPelement6 = mybestblock;
        }

        Debug.Log("user.blockprogress = " + user.blockProgress);

        // Update the database
        App.service.Progress(user.token, user.blockProgress, () => { });
        result.nextblock = bestblock;
      }
      else {
        // A failed session repeats the same block.
        result.nextblock = session.blockIndex;
      }

      PlayState = false;
      App.ui.ShowResults(result);
    }
  }

  void DestroyDemoBloks() {
    Debug.Log("stop de demo");
    GameObject[] EgoSeq = GameObject.FindGameObjectsWithTag("EgoSeq"); //parent object in LMDemo has this tag
    foreach (GameObject seq in EgoSeq) {
      Destroy(seq);
    }
    // turn on the switchphase
    EgoLMphase = 1;
  }

  void SpawnPlayer(Vector3 position) {
    if (player == null) {
      player = Instantiate(playerPrefab);
    }

    player.transform.position = position;
    // Random yaw by default. Task builders that need a fixed heading overwrite it after the call.
    player.transform.rotation = Quaternion.Euler(0, Random.Range(0f, 360f), 0);

    // Player-GameObject only has a PlayerCollisionReporter that is activated during gameplay
    player.AddComponent<PlayerCollisionReporter>();
    // Left inactive until ShowGame, ShowSplitscreen or Unpause activates it, so no collisions fire
    // during setup or preview.
    player.SetActive(false);
  }

  GameObject SpawnAt(Transform transform, GameObject prefab, Transform parent) {
    GameObject go = Instantiate(prefab);
    go.transform.parent = parent;
    go.transform.position = transform.position;
    go.transform.rotation = transform.rotation;
    return go;
  }

  GameObject Spawn(GameObject prefab, Transform parent) {
    GameObject go = Instantiate(prefab);
    go.transform.parent = parent;
    go.transform.position = Vector3.zero;
    go.transform.rotation = Quaternion.identity;
    return go;
  }

  //target for ego navigation with landmarks and ego orientation
  class Target {
    public Transform start;
    public Transform target;
  }

  Target[] CollectTargets() {
    Transform[] transforms = loadedScene.FindObjectsOfType<Transform>();
    var targetList = new List<Target>();
    foreach (Transform tr in transforms) {
      // Only leaf Target_Location transforms count. Each pairs with the first sibling whose name
      // starts with Start_Location; targets without one are skipped.
      if (tr.name.StartsWith("Target_Location") && tr.childCount == 0) {
        foreach (Transform tr2 in tr.parent) {
          if (tr2.name.StartsWith("Start_Location")) {
            targetList.Add(new Target() {
              start = tr2,
              target = tr
            });
            break;
          }
        }
      }
    }
    return targetList.ToArray();
  }

  private class Details {
    public string appversion;
    public string scene;
    public MapMode mapmode;
    public int param;
    public Vector3 startPos;
    public StringBuilder sb = new StringBuilder();
  }

  enum AlloRoomType {
    Empty,
    Player,
    Target,
    Minotaur,
    Landmark,
  }

  class AlloMapRoom {
    public Transform room;
    public Transform playerStart;
    public Transform targetDot;
    public Transform landmark;
    public Transform debris;
    public Collider hitBox;
    public AlloRoomType type;
  }

  AlloMapRoom[] CollectAlloRooms() {
    Transform[] transforms = loadedScene.FindObjectsOfType<Transform>();
    var targetList = new List<AlloMapRoom>();
    foreach (Transform tr in transforms) {
      // Each room needs sibling children named Start_Location, Landmark and RoomHitbox with a
      // Collider.
      if (tr.name.StartsWith("Target_Location") && tr.childCount == 0) {
        AlloMapRoom goal = new AlloMapRoom() {
          room = tr.parent,
          playerStart = tr.parent.Find("Start_Location"),
          targetDot = tr,
          landmark = tr.parent.Find("Landmark"),
          hitBox = tr.parent.Find("RoomHitbox").GetComponent<Collider>(),
          debris = tr.Find("Allo_Map_Debris")
        };
        targetList.Add(goal);
      }
    }
    return targetList.ToArray();
  }

  void FillRooms(AlloMapRoom[] rooms, int mapsize, AlloRoomType filltype, int fillcount) {
    int maxtries = 1000;
    // Bounded tries keep this from looping forever when fewer empty rooms remain than fillcount.
    // Only empty rooms are changed, so player and target rooms are never overwritten.
    while (fillcount > 0 && maxtries-- > 0) {
      int x = Random.Range(0, mapsize);
      int y = Random.Range(0, mapsize);
      AlloMapRoom room = rooms[x + mapsize * y];
      if (room.type == AlloRoomType.Empty) {
        room.type = filltype;
        fillcount--;
      }
    }
  }

  void ReplaceAllTextures(Transform parent, string path) {
    Texture2D landmarkTexture = Resources.Load<Texture2D>(path);
    Renderer[] renderers = parent.gameObject.GetComponentsInChildren<Renderer>();
    foreach (Renderer renderer in renderers) {
      // Each renderer gets its own material copy so the shared material asset, and other objects
      // using it, keep their texture.
      Material materialClone = new Material(renderer.sharedMaterial);
      materialClone.mainTexture = landmarkTexture;
      renderer.sharedMaterial = materialClone;
    }
  }

  void BetweenRoundsTime() {
    if (BetweenRounds == true) {
      //very simple, but for the Ego participants this makes it less stressful, while the participants all have infinit thinkingtime anyway.
      // but the switch should be faster for the allo and orientation tasks, so BRcheck is also needed.
      Session session = App.model.currentSession;

      //stop the game from moving
      PlayState = false;

      if (session.roundIndex < MaxRounds) {
        // Equivalent to elapsed ≤ BRTime. The between-games page shows for BRTime seconds after
        // OnsetTimeBR, then the round is completed.
        if (Time.time - OnsetTimeBR < BRTime || Time.time - OnsetTimeBR == BRTime) {
          App.ui.Show(UIPage.BetweenGames);
        }
        else {
          OnsetTimeBR = 0.0f;
          DistCalc.StartDistCalc = false; //stop calculating distances  
          Debug.Log("nu switch");
          Debug.Log(App.model.currentSession.roundDetails);
          BetweenRounds = false;
          CompleteRound(App.model.currentSession.inventoryCoins, MaxCoins);
        }
      }
      //stupid way to solve the not stopping OSTwhenor the Midgame ending and going to Results page.
      if (BetweenRounds && session.roundIndex == MaxRounds) {
        // handle the onset of the rondAnim after the waiting for the tune to finish
        if (Time.time - OnsetTimeBR < BRTime || Time.time - OnsetTimeBR == BRTime) {
          App.ui.Show(UIPage.BetweenGames);
        }
        else {
          OnsetTimeBR = 0.0f;
          DistCalc.StartDistCalc = false; //stop calculating distances  
          BetweenRounds = false;
          CompleteRound(App.model.currentSession.inventoryCoins, MaxCoins);
        }
      }
    }
  }

  public void Unpause() {
    Time.timeScale = 1;
    App.ui.Show(UIPage.Gameplay);
    Paused = false;

    // Hide cursor (and lock it to the game window) during gameplay
    Cursor.lockState = CursorLockMode.Locked;
    Cursor.visible = false;
    player.GetComponent<FirstPersonController>().enabled = true;
  }

  public void Pause() {
    // timeScale 0 freezes scaled time, including Time.time-based round timing, until Unpause
    // restores it to 1.
    Time.timeScale = 0;

    // Show cursor and unlock it to the game window when game is paused
    App.ui.Show(UIPage.PauseMenu);
    Paused = true;
    Cursor.lockState = CursorLockMode.None;
    Cursor.visible = true;
    player.GetComponent<FirstPersonController>().enabled = false;
  }

  void Shuffle(int[] array) {
    int n = array.Length;
    for (int i = 0; i < n; i++) {
      // Swaps each slot with a random slot from i onward, so every element can end up in any
      // position.
      int j = Random.Range(i, n);
      var x = array[j];
      array[j] = array[i];
      array[i] = x;
    }
  }

  void StringShuffle(string[] array) {
    int n = array.Length;
    for (int i = 0; i < n; i++) {
      int j = Random.Range(i, n);
      var x = array[j];
      array[j] = array[i];
      array[i] = x;
    }
  }


}
