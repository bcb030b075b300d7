/*
 * Stands in for the network service. Login, Progress and LogResult call back after a random 0.1 to
 * 2 seconds through the Delayed coroutine. Login creates a user with the given email, a random
 * perspective and six zero progress values. Progress and RestoreSession work with the six block
 * best scores in DirectoryHandler: Progress joins them into a string for
 * DirectoryHandler.UpDateBP, and RestoreSession builds a fixed mock user from them.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class MockDataService : MonoBehaviour, IDataService
{
    private User usr = App.model.currentUser;
    
    private void Awake()
    {
        if (App.service == null)
        {
            App.service = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            ExtensionMethods.Destroy(gameObject);
        }
    }

    public void Login(string username, string password, Action<bool, string> onResult)
    {
        // Simulate the delay of a real request
        StartCoroutine(Delayed(Random.Range(0.1f, 2f), () => {
            // Random.value below 0.5 picks EgoCentric, so each perspective comes up about half the
            // time.
            App.model.currentUser = new User { email = username, perspective = Random.value < 0.5f ? UserPerspective.EgoCentric : UserPerspective.AlloCentric, blockProgress = new int[6] };
            onResult(true, string.Empty);
        }));
    }

    public void Progress(string usercode, int[] progress, Action onComplete)
    {
        // Only the callback waits for the delay, and the logging and the update below run at once.
        StartCoroutine(Delayed(Random.Range(0.1f, 2f), onComplete));
        Debug.Log("level uitgespeeld, function: Progress");
        Debug.Log("blok 1 best score = " + DirectoryHandler.BPelement1);
        Debug.Log("blok 2 best score = " + DirectoryHandler.BPelement2);
        Debug.Log("blok 3 best score = " + DirectoryHandler.BPelement3);
        Debug.Log("blok 4 best score = " + DirectoryHandler.BPelement4);
        Debug.Log("blok 5 best score = " + DirectoryHandler.BPelement5);
        Debug.Log("blok 6 best score = " + DirectoryHandler.BPelement6);

        // Scores 3,0,1,0,0,0 give "3,0,1,0,0,0", the same format DataService.pack produces.
        var strProgress = String.Format("{0},{1},{2},{3},{4},{5}", DirectoryHandler.BPelement1,
            DirectoryHandler.BPelement2,
            DirectoryHandler.BPelement3,
            DirectoryHandler.BPelement4,
            DirectoryHandler.BPelement5,
            DirectoryHandler.BPelement6);

        DirectoryHandler.UpDateBP(strProgress);

    }

    public void LogResult(string usercode, int challenge, int block, int round, float duration, int coins, string details, Action onComplete)
    {
        StartCoroutine(Delayed(Random.Range(0.1f, 2f), onComplete));
        Debug.Log("level uitgespeeld, function: Log Results");
    }

    private IEnumerator Delayed(float duration, Action onComplete)
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 holds the callback back.
        yield return new WaitForSeconds(duration);
        onComplete();
    }

    public void RestoreSession(Action<bool, string> onResult)
    {
        Debug.Log("Restoring via MockDataService");

        // This runs without a delay, so the user is set before onResult is called.
        App.model.currentUser = new User
        {
            name = "Mockname",
            email = "mockemail@mock.mock",
            token = "1234",
            perspective = UserPerspective.EgoCentric,
            blockProgress = new int[6]
            {
                DirectoryHandler.BPelement1,
                DirectoryHandler.BPelement2,
                DirectoryHandler.BPelement3,
                DirectoryHandler.BPelement4,
                DirectoryHandler.BPelement5,
                DirectoryHandler.BPelement6
            }
        };
        onResult(true, string.Empty);
    }

    public void Logout()
    {
    }
}
