/*
 * Runs NPC conversations from a text script loaded from Resources under Converse. ActivateDialog
 * freezes the player and lowers the music. PrepareDialogScript then turns the script into trimmed
 * command lines plus a table of LNE labels, and Parse executes lines from dialogMarker until
 * something sets waitForInput. SAY and ASK wait for the OnGUI buttons, which resume Parse through
 * Pause(false) or ProceedWithAnswer. BYE hides the window and, half a second later, frees the
 * player and restores the volume.
 */
using System.Collections;
using System.Text.RegularExpressions;
using System;
using System.Globalization;
using UnityEngine;
public class DialogHandler : MonoBehaviour
{
	private static DialogHandler instance = null;
    public static DialogHandler Instance {
        get {
            if (instance == null)
			{
				Debug.Log("Starte Dialog System.");
				
                GameObject go = new GameObject();
                
                instance = go.AddComponent<DialogHandler>();
				go.name="Dialoghandler";
				//Don't destroy while loading new Scenes
				DontDestroyOnLoad(go);	
            }
 
            return instance;
        }
    }
	
	public Dialog currentDialog;
	
	public TextAsset converseScript;
		
	/// <summary>
	/// Keys are converseLines indices of KEY lines and values are the answer texts; a Hashtable
	/// does not guarantee the order of the buttons.
	/// </summary>
	private Hashtable answers = new Hashtable();
	
	private GameObject npc;
	private string actorName = "";
	private string audioPath = "";
	
	/// <summary>
	/// Holds only non-empty, trimmed script lines; dialogMarker and every stored index point into
	/// this list.
	/// </summary>
	public ArrayList converseLines = new ArrayList();
	/// <summary>
	/// Maps the single digit after LNE to the index of that LNE line in converseLines.
	/// </summary>
	public Hashtable subDialogs = new Hashtable();
	public Texture2D cursor;
	private GUISkin skin;
	
	private bool guiActiv= false;
	
	public int dialogMarker = 0;
	/// <summary>
	/// While true, Parse stops; SAY (through Pause), ASK and BYE set it.
	/// </summary>
	public bool waitForInput = false;
	public bool paused = false;
	
	private string dialogText = "";

    public string currentLine;

    /// <summary>
    /// The GUI is laid out for 1680x1050 and scaled, so on 1920x1080 rx is about 1.143 and ry about
    /// 1.029.
    /// </summary>
    private float native_width = 1680;
    private float native_height = 1050;
	
	void OnGUI()
	{
		if(!guiActiv)
			return;
			
		// Loads and copies the skin once, on the first GUI event of an open dialog.
		if(skin == null)
			skin = (GUISkin) Instantiate(Resources.Load("Dialog/DialogGuiSkin"));
		GUI.skin = skin;
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1)); 
		
		// One extra row per answer, plus one for Proceed while paused; with 3 answers, winHeight
		// is 420+110*3 = 750.
		int sizeMod = (answers.Count + (paused?1:0));
		int optFontSize = 100;
		int optOffset = 110;	
		float winOffsetX = 50;
		float winOffsetY = 200;
		
		float winWidth = 1050;
		float winHeight= 420+optOffset*sizeMod;
		
		GUI.Box(new Rect(winOffsetX,winOffsetY,winWidth,winHeight+20), actorName);
		GUI.Label(new Rect(winOffsetX+20,winOffsetY+40,winWidth-20,390), Format(dialogText) );
		
		int i = 0;
		if(paused)
		{
			if(GUI.Button(new Rect(winOffsetX+10,winOffsetY+340+optFontSize,winWidth-20, optFontSize),"Proceed..."))
				Pause(false);
				
		}else if(answers.Count>0){
		
			// The loop walks a clone because a click calls ProceedWithAnswer, which clears answers
			// and may refill them while the loop is still enumerating.
			foreach(DictionaryEntry ans in (Hashtable)answers.Clone())
			{
				string answer = Format((string)ans.Value);
				if(GUI.Button(new Rect(winOffsetX+10,winOffsetY+430+(i)*optOffset,winWidth-20, optFontSize), answer) )
					ProceedWithAnswer((int)ans.Key);
					
				i++;
			}
		}
		
		int mouseSize = 72;
		int mouseSizeH= 72;	
		// The cursor texture is drawn last so it lies over the window; Start hides the system
		// cursor.
		GUI.DrawTexture(new Rect(Event.current.mousePosition.x,Event.current.mousePosition.y,mouseSize, mouseSizeH), cursor);
		
		
	}
	
	string Format(string l)
	{
		// Turns the two characters backslash and n, as written in the script, into a real line
		// break.
		return l.Replace("\\n", "\n");
	}
    void Start()
    {
		// A handler placed in the scene overwrites instance here, so Instance returns it from then
		// on.
		instance = this;
		transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
		
		Screen.showCursor = false;
		
    }
	
	public void ActivateDialog(GameObject npc)
	{
		// A second NPC cannot start a dialog while a window is open.
		if(guiActiv)
			return;
		
		this.npc = npc;	
		actorName = npc.GetComponent<NPC>().name;
		
		Player.Instance.FixPlayer(true);
		AudioHandler.Instance.SetVolume(0.2f);
		
		
		converseScript = (TextAsset)Instantiate(Resources.Load("Converse/" + npc.GetComponent<NPC>().converseScript));

        PrepareDialogScript(converseScript.text);
		Parse(null);
		guiActiv = true;
	}
	
    void Parse(string input)
    {
		while (dialogMarker < converseLines.Count && dialogMarker != -1 && !waitForInput)
		{
			currentLine = ((string)converseLines[dialogMarker]).Trim();
			Debug.Log("DialogMarker:" + dialogMarker + " Current Line:" + currentLine);
			// Lines shorter than three characters, such as a lone brace, hold no command name and
			// are skipped.
			if(currentLine.Length<3)
			{
				dialogMarker += 1;
				continue;
			}
			
			string sub = currentLine.Substring(0, 3);
			// The first three characters must match a Commands name exactly, as SAY in "SAY
			// Hello"; any other prefix makes Enum.Parse throw.
			Commands cmdsub = (Commands)System.Enum.Parse (typeof(Commands), sub);
			switch (cmdsub)
			{
                case Commands.SAY:
					Debug.Log("SAY Command");
                    SayCommand(currentLine);
                    break;
                case Commands.AUD:
					Debug.Log("AUD Command");
				    PlayAudio(currentLine);
                    break;
                case Commands.ASK:
					Debug.Log("ASK Command");
                    AskCommand(currentLine);
                    break;
                case Commands.HAS:
					Debug.Log("HAS Command");
                    HasCommand(currentLine);
                    break;
                case Commands.SET:
					Debug.Log("SET Command");
                    SetCommand(currentLine);
                    break;
                case Commands.JMP:
					Debug.Log("JMP Command");
					JumpCommand(currentLine);
                    break;
                case Commands.CMD:
					Debug.Log("CMD Command");
                    CmdCommand(currentLine);
                    break;
                case Commands.CRT:
					Debug.Log("CRT Command");
        			CreateCommand(currentLine);
                    break;
                case Commands.RND:
					Debug.Log("RND Command");
					RndCommand();
                    break;
                case Commands.BYE:
					Debug.Log("BYE Command");
					ByeCommand();
                    break;
				default:
					Debug.Log("Default NAC Command");
					break;
			}

			
			// This runs after every command. JMP therefore lands on the line after its LNE label,
			// and SkipScope, which stops on the closing brace, makes the line after that brace run
			// next.
			dialogMarker+=1;
			
		}		
	}

	void PrintText(string txt, bool indent, bool withName)
	{
		dialogText += "\n";
		if(indent && dialogText!="")
			dialogText += "\n";
		// For example, PrintText("Hi") with actor Bob appends a line break, a blank line and "Bob:
		// Hi".
		dialogText += (withName?actorName+":   ":"");
			dialogText += Format(txt);		
	}
	void PrintText(string txt)
	{
		PrintText(txt, true, true);
	}
	
	void Pause(bool pause)
	{
		paused = pause;
		// A SAY at index k has already moved dialogMarker to k+1 by the time Proceed calls
		// Pause(false), so Parse continues after the SAY.
		waitForInput = pause;
		
		if(!pause)
			Parse(null);
	}
	
	void CreateCommand(string create)
	{
		// Expects "CRT path; x; y; z"; the invariant culture makes 1.5 parse the same under any
		// locale.
		string[] attributes = create.Substring(4).Split(';');
		Instantiate(Resources.Load(attributes[0].Trim()), new Vector3(float.Parse(attributes[1].Trim(), CultureInfo.InvariantCulture), float.Parse(attributes[2].Trim(), CultureInfo.InvariantCulture), float.Parse(attributes[3].Trim(), CultureInfo.InvariantCulture) ), new Quaternion());
	}
	
	void SayCommand(string sayThis)
	{
		PrintText(sayThis.Substring(4));
		Pause(true);
		
	}
	
	void HasCommand(string hasThis)
	{
		// The flag lies between column 4 and the character just before the brace. For "HAS !met
		// {", IndexOf gives 9, Substring(4,4) is "!met", and the result is a negated check of met.
		string flag = hasThis.Substring(4, hasThis.IndexOf("{")-5).Trim();
		bool negateFlag = flag.Contains("!");
		
		if(negateFlag)	flag = flag.Substring(1);
	
		FlagHandler.Instance.ShowFlags();
	
		Debug.Log("hasThis:"+hasThis+" hasFlag:"+flag+"negate:"+negateFlag+"hasFlag:"+FlagHandler.Instance.HasFlag(flag));
		// If the check fails, SkipScope moves to the matching closing brace. If it passes, the
		// block runs, and its closing brace is skipped as a short line.
		if(!negateFlag && !FlagHandler.Instance.HasFlag(flag))
			SkipScope();
		if(negateFlag && FlagHandler.Instance.HasFlag(flag))
			SkipScope();
	}
	
	void SetCommand(string setThis)
	{
		string flag = setThis.Substring(4).Trim();
		FlagHandler.Instance.SetFlag(flag);
	}
	
	void RndCommand()
	{
		// Random.value lies in 0 to 1, so the block after RND is skipped about half the time.
		if(UnityEngine.Random.value <=0.5)
			SkipScope();
	}
	
	void CmdCommand(string cmdStr)
	{
		// Substring(8) skips "CMD " plus a three-letter subcommand and a space, so "CMD AXP 50"
		// gives 50. The subcommand is matched with Contains in the order AXP, TXT, MOV, MVP, POX
		// OFF.
		string cmdVal = cmdStr.Substring(8).Trim();
		Debug.Log("cmdVal <"+cmdVal+">");
		
		if(cmdStr.Contains("AXP"))
		{
			int rdAXP = int.Parse(cmdVal);
			Stats st = GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>();
			st.AddExperience(rdAXP);
		
		}else if(cmdStr.Contains("TXT"))
		{
			Debug.Log("Showing Text...");	
			
			
		}else if(cmdStr.Contains("MOV")){
			string[] attributes = cmdVal.Split(';');			
			Debug.Log("Moving NPC to: x:"+attributes[0]+"y:"+attributes[1]+"z:"+attributes[2]);
			// This moves the NPC's parent transform, not the NPC object itself.
			npc.transform.parent.transform.position = new Vector3(float.Parse(attributes[0].Trim(), CultureInfo.InvariantCulture), float.Parse(attributes[1].Trim(), CultureInfo.InvariantCulture), float.Parse(attributes[2].Trim(), CultureInfo.InvariantCulture) );
		
		}else if(cmdStr.Contains("MVP")){
			string[] attributes = cmdVal.Split(';');			
			Debug.Log("Moving Player to: x:"+attributes[0]+"y:"+attributes[1]+"z:"+attributes[2]);
			GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(float.Parse(attributes[0].Trim(), CultureInfo.InvariantCulture), float.Parse(attributes[1].Trim(), CultureInfo.InvariantCulture), float.Parse(attributes[2].Trim(), CultureInfo.InvariantCulture) );
		
		}else if(cmdStr.Contains("POX OFF")){
			npc.GetComponent<NPC>().autoDialog=false;
		}
		
		
	}
	
	void PlayAudio(string playThis)
	{
		// The AUDPATH prefix from the script header is joined with the name, and the clip plays
		// once on the NPC's AudioSource.
		String audioFile = (audioPath + playThis.Substring(4).Trim());
		Debug.Log("Playing audio at:"+audioFile);
		npc.audio.PlayOneShot((AudioClip)Instantiate(Resources.Load(audioFile)));
	}
	
	void ByeCommand()
	{
		// waitForInput stops Parse and guiActiv hides the window, which also lets ActivateDialog
		// run again.
		waitForInput=true;
		guiActiv=false;
		
		StartCoroutine(LockDialog(0.5f));
	}
	IEnumerator LockDialog(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		Player.Instance.FixPlayer(false);
		AudioHandler.Instance.SetVolume(1);	
	}
	
	void JumpCommand(string line)
	{
		// Only one digit is read, so labels are 0 to 9; an undefined label yields null, and the
		// unboxing cast throws.
		int lineMarker = int.Parse(line.Substring(4, 1));
		Debug.Log("Jumping to:"+lineMarker+" corresponding linenr:"+subDialogs[lineMarker]);
        dialogMarker = (int) subDialogs[lineMarker];
	}
	
	void AskCommand(string askThis)
	{
        answers = new Hashtable();
        int i = dialogMarker;

        int j = 0;
        
        // The question is the text between the first and last double quote; for ASK "Who?" the
        // quotes sit at 4 and 9, giving Substring(5,4).
        int length = askThis.LastIndexOf("\"") - askThis.IndexOf("\"");
		string question = askThis.Substring(askThis.IndexOf("\"") + 1, length - 1);
		
        PrintText(question);

		// j is the brace depth after the ASK line. A KEY line is taken only at depth 0, before its
		// own brace is counted, so nested blocks are ignored. The loop ends when the ASK block's
		// closing brace drops j to -1.
		do
		{
			i++;
			string l = ((string)converseLines[i]).Trim();

			if (l.StartsWith("KEY") && j == 0)
			{
				int lengthAns = l.LastIndexOf("\"") - l.IndexOf("\"");
				string ans = l.Substring(l.IndexOf("\"") + 1, lengthAns - 1);
				Debug.Log("Key:" + i + " Possible answer:" + ans + "");
                answers[i] = ans;
			}
			if (l.Contains("{"))
				j++;
			if (l.Contains("}"))
				j--;

         }while(j>=0);

        waitForInput = true;
	}
	
	/// <summary>
	/// Starts on the current line, which must hold the opening brace; otherwise depth stays 0 and
	/// nothing is skipped. For "HAS x {", "SAY a", "}" the depth goes 1, 1, 0, and the marker stops
	/// on the brace.
	/// </summary>
	void SkipScope()
	{
		int i = 0;

        while (dialogMarker < converseLines.Count)
		{
			
			string l = ((string)converseLines[dialogMarker]);
			if (l.Contains("{"))
				i++;
			else if (l.StartsWith("}"))
				i--;
			
			if(i==0)
				break;
			
			dialogMarker++;
		}
		
	}

	void PrepareDialogScript(string txt)
	{
		subDialogs = new Hashtable();
		converseLines = new ArrayList();
		answers.Clear();
		dialogMarker = 0;
		waitForInput=false;
		dialogText = "";
		
		int i = 0;
		// Lines ending in a carriage return are cleaned by the Trim below.
		string[] lines = Regex.Split(txt, "\n");
        foreach (string lineA in lines)
        {
			string line = lineA.Trim();
			// Any line containing // anywhere is dropped whole.
			if(line.Contains("//"))
				line=string.Empty;
		
            if(line.StartsWith("NAME:"))
			{
				line=string.Empty;
			}else if (line.StartsWith("AUDPATH:"))
			{
				// Substring(9) skips "AUDPATH: " including one space; DESC below skips "DESC: "
				// the same way.
				audioPath = line.Substring(9);
                line=string.Empty;
			}else if (line.StartsWith("DESC:"))
			{
				PrintText(line.Substring(6),false, false);
				line=string.Empty;
			}	
				
			if(line.StartsWith("LNE"))
			{
				int lineNr = int.Parse(line.Substring(4, 1).Trim());
				// i counts only kept lines, so if LNE 2 is the fifth kept line, subDialogs[2] is
				// 4.
				subDialogs[lineNr]    = i;
			}
			
			
			if(line.Trim().Length>0)
			{
	            converseLines.Add(line.Trim());
            	i++;
			}
		}
	}

    void ProceedWithAnswer(int answerMarker)
    {
        // The next line after the chosen KEY is the first line inside that answer's block.
        dialogMarker = answerMarker+1;
        Debug.Log("Dialog marker at:" + dialogMarker); 

		
        answers.Clear();
        waitForInput = false;

        Parse(null);
    }
	
	
}
