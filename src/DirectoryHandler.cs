/*
 * Sets up two text files under Application.dataPath on Start: a block progress file and a
 * tab-separated data log. If the progress file exists, its last line is parsed into six static
 * digit fields; otherwise it is created holding six zeros. The data log gets a header row when it
 * is missing. Static helpers then append log lines or overwrite the progress line, and the static
 * check flags make the Start setup run only once per run of the application.
 */
using UnityEngine;
using System.IO;


public class DirectoryHandler : MonoBehaviour

{ 
	public static string filename;
	public static string LoadedBP;
	public static string BPFilename;
	public static string DataFileName;
	/// <summary>
	/// Starts at 1 and is set to 0 once Start has handled the file, so later instances of this
	/// component skip the check.
	/// </summary>
	public static int CheckBPFile = 1; 	
	public static int CheckDataFile = 1; 	
	public static string BPDirectory;
	public static string DataFileDirectory;
	TextAsset asset;
	StreamWriter writer;
	public static int BPelement1;
	public static int BPelement2;
	public static int BPelement3;
	public static int BPelement4;
	public static int BPelement5;
	public static int BPelement6;
		public static string WriteLogDataInput;

	void Start()
	{
		
	string assetsPath = Application.dataPath;
	string bpDirectory = assetsPath + "/BP";

	BPFilename = bpDirectory + "/BlockProgress.txt";

		string dataFileDirectory = assetsPath + "/DataLog";
		
		DataFileName = dataFileDirectory + "/DataLog.txt";
		
		if(CheckBPFile == 1)
		{
			if (File.Exists(BPFilename))
			{
				Debug.Log("BPFile Does Excist");
				filename = BPFilename;
				readTextFile(filename);
				Debug.Log ("this is Loaded BP = " + LoadedBP[8]);
				// Reads the characters at indexes 0, 2, 4, 6, 8 and 10 and subtracts 48, the
				// character code of '0', so a line "3,1,0,2,0,1" yields 3, 1, 0, 2, 0, 1; each
				// value must be a single digit separated by one comma.
				BPelement1 = LoadedBP[0] - 48;
				BPelement2 = LoadedBP[2] - 48;
				BPelement3 = LoadedBP[4] - 48;
				BPelement4 = LoadedBP[6] - 48;
				BPelement5 = LoadedBP[8] - 48;
				BPelement6 = LoadedBP[10] - 48;
				CheckBPFile = 0;

			}
			else
			{
				Debug.Log("BPFile Does Not Excist");
				
				Directory.CreateDirectory(bpDirectory);
				StreamWriter writer = new StreamWriter(File.Create(BPFilename));

				writer.WriteLine("0,0,0,0,0,0");
			
				writer.Close();
				CheckBPFile = 0; 
			}

		}
		
		if(CheckDataFile == 1)
		{
			if (File.Exists(DataFileName))
			{
				Debug.Log("Data File Does Excist");
				CheckDataFile = 0; 			}
			else
			{
				Debug.Log("Data File Does Not Excist");

				Directory.CreateDirectory(dataFileDirectory);
				StreamWriter writer = new StreamWriter(File.Create(DataFileName));
				
				writer.WriteLine("User" +"\t"+ "CurrentChallengeType" +"\t"+ "SessionBlockIndex" +"\t" + "SessionRoundINdex" +"\t" + "Time" +"\t" + "Coins" +"\t" + "Details");

				writer.Close();
				CheckDataFile = 0; 			}

		}


		
		
	}
	
	void Update()
	{
		
	}
	/// <summary>
	/// Appends to filename, which Start assigns only when the progress file already existed.
	/// </summary>
	public static void WriteLine(string writethis)
	{
		
		StreamWriter writer = new StreamWriter(File.Open(filename,FileMode.Append));
		writer.WriteLine(writethis);
		
		writer.Flush();
		writer.Close();
		
	}
	
	/// <summary>
	/// LoadedBP ends up holding only the file's last line; every line is logged as it is read.
	/// </summary>
	public static void readTextFile(string file_path)
	{
		StreamReader inp_stm = new StreamReader(file_path);
		
		while(!inp_stm.EndOfStream)
		{
			string inp_ln = inp_stm.ReadLine( );
			LoadedBP = inp_ln;
			Debug.Log(inp_ln);
			
			
		}
		
		inp_stm.Close( );			
	}
	
	/// <summary>
	/// FileMode.Create truncates the file, so it afterwards holds only this one line.
	/// </summary>
	public static void UpDateBP(string writethis)
	{
		
		StreamWriter writer = new StreamWriter(File.Open(BPFilename,FileMode.Create));
		
		writer.WriteLine(writethis);
		
		writer.Flush();
		writer.Close();
		
	}

	public static void WriteLogData(string writethis)
	{
		
		StreamWriter writer = new StreamWriter(File.Open(DataFileName,FileMode.Append));
		writer.WriteLine(writethis);
		
		writer.Flush();
		writer.Close();
		
	}
	
}
