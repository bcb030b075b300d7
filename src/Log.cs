/*
 * Static holder for one participant's logged values. Setting allowedtoLog to 1 makes CreateFile
 * start a new file on its next Update, and CreateFile then sets it back to 0.
 */
using UnityEngine;

public class Log : MonoBehaviour
{

    /// <summary>
    /// Only the value 1 triggers file creation.
    /// </summary>
    public static int allowedtoLog;

    public static string PPTname = null;
    public static string LogDates;
    public static string LogTask;
    public static int LogRound;
    public static int LogBlock;
    public static string LogLevel;

    public static float LogTimetoEnd;
    public static int LogNrJunctions;
    public static int LogNrDeadendVisits;
    public static string LogNameVisitDeadEnd;
    public static string LogNameLMsatJunctions;

    public static float LogAVPointDev;
    public static string LogPointDevatX;
    public static float LogTraveld;
    public static float LogMinimalDist;
    public static int LogNRVisitRooms;
    public static int LogNRVisitMino;
    public static string LogMapDeatials;
    public static string LogVersion;







}
