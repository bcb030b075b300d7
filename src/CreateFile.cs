/*
 * Creates a tab-separated output file for each participant once Log.allowedtoLog is set to 1,
 * writes a header row into it, and lets any code append rows afterwards. Update creates the file
 * on the first frame the flag is set and then clears the flag, so it runs once per request.
 * WriteLine depends on that step having set the shared static filename.
 */
using UnityEngine;
using System.IO;

public class CreateFile : MonoBehaviour
{


    public static string filename;
    public string FileName;

    private TextAsset asset;
    private StreamWriter writer;


    // Use this for initialization
    void Start()
    {

        Debug.Log("ready to Log");

    }

    // Update is called once per frame

    void Update()
    {

        //Start logging if allowed.

        if (Log.allowedtoLog == 1)
        {


            //call a singel putputfile for each ppts

            string ppt = Log.PPTname.ToString();


            string sharedPath = Application.dataPath;
            string strPath = sharedPath + "/Output";

            // Has no effect when the Output folder already exists.
            Directory.CreateDirectory(strPath);

            filename = strPath + "/Bsc17" + ppt + ".txt";

            // File.Create empties any existing file with the same participant name, so starting
            // again under that name replaces its earlier rows.
            StreamWriter sw = new StreamWriter(File.Create(filename));
            sw.WriteLine("PPT\t" + "Date\t" + "Task\t" + "Round\t" + "Block\t" + "Level\t" +
                         "TimetoEnd\t" + "NRDeadEndsVisit\t" + "NRJunctions\t" + "NamesofDeadEndsVisited\t" + "NamesofLMsatJunctions\t" +
                            "AVpointingDev\t" + "DevatPointingX\t" + "DistTravelled\t" + "MinimalDist\t" + "NRroomsVis\t" +
                            "NRMinosVis\t" + "MapDetails");
             sw.Close();
            Debug.Log("enkele log");
            // deactivate logging
            Log.allowedtoLog = 0;
        }
    }

    /// <summary>
    /// Opens in append mode on each call, so rows land after the header, and must run only after
    /// Update has set filename.
    /// </summary>
    public static void WriteLine(string writethis)
    {
        StreamWriter sw = new StreamWriter(File.Open(filename, FileMode.Append));


        sw.WriteLine(writethis);
        sw.Flush();
        sw.Close();
    }
}
