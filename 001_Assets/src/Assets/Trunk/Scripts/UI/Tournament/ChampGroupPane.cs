/*
 * Animates a tournament group table on and off screen and fills its bars with the group's teams in
 * sorted order. Show fills the teams first, then builds the table in stages: top bar, background
 * stretch and bottom bar, then labels, title and bars from 1.3 s. The last bar move ends at 2.1 s,
 * when ShowingFinished is called. Hide runs the stages roughly in reverse, and the top bar
 * finishes sliding out at 1.9 s, before HidingFinished at 2 s. Targets are fixed world
 * coordinates, except for the bar moves in Show.
 */
using UnityEngine;
using System.Collections;

public class ChampGroupPane : MMPane {


	public GameObject backGP;
	public GameObject nextGP;
	
	//group objects
	public GameObject groupBarUp;
	public GameObject groupBG;
	public GameObject groupBarDown;
	public GameObject groupLabels;
	public ChampGroup[] groupBars;
	public GameObject title;

	public override void Init()
	{
		base.Init();
	}
	
	public override void Show(string nextAction, string previousAction, string cancelAction)
    {
        base.Show(nextAction, previousAction, cancelAction);
		
		FillTeams();
		iTween.FadeTo(nextGP,iTween.Hash("alpha",1,"time",0.5f));
		
		//barra de arriba
		iTween.MoveTo(groupBarUp,iTween.Hash("position",new Vector3(-25.66887f,48.87413f,373.3357f),"time",0.5f,"easetype","easeInOutBack"));
		
		//cuerpo central
		iTween.ScaleTo(groupBG,iTween.Hash("scale",new Vector3(86.60529f,39.98993f,6.149899f),"time",0.8f,"delay",0.5f,"easetype","easeOutBack"));
		
		//barra de abajo
		iTween.FadeTo(groupBarDown,iTween.Hash("alpha",1,"time",0.01f,"delay",0.5f));
		iTween.MoveTo(groupBarDown,iTween.Hash("position",new Vector3(-24.98648f,14.79036f,373.3357f),"time",0.8f,"delay",0.5f,"easetype","easeOutBack"));
		
		//labels
		iTween.MoveTo(groupLabels,iTween.Hash("position",new Vector3(-24.98649f,56.74899f,373.3357f),"time",0.5f,"delay",1.3f,"easetype","easeInOutBack"));
		iTween.FadeTo(groupLabels,iTween.Hash("alpha",1f,"time",0.5f,"delay",1.3f));
		iTween.FadeTo(title,iTween.Hash("alpha",1f,"time",0.5f,"delay",1.3f));
		
		for(int i=0;i<groupBars.Length;i++)
		{
			iTween.FadeTo(groupBars[i].gameObject,iTween.Hash("alpha",1,"time",0.5f,"delay",1.3f+i*0.1f));
			// Bars are stacked 8.2 apart in local Y: bar 0 sits at 16.4 and bar 3 at -8.2. With
			// four bars, the last fade also ends at 2.1 s.
			iTween.MoveTo(groupBars[i].gameObject,iTween.Hash("position",new Vector3(-2.7f,16.4f-i*8.2f,11.6f),"time",0.8f,"delay",1.3f,"easetype","easeOutBack","isLocal",true));	
		}
		
		Invoke("ShowingFinished", 2.1f);
    }
	
	public override void Hide()
	{
		base.Hide();
		
		iTween.FadeTo(nextGP,iTween.Hash("alpha",0,"time",0.5f));
		
		//barras
		int c=0;
		// Walks the bars from last to first, so c makes the bottom bar fade first.
		for(int i=groupBars.Length-1;i>=0;i--)
		{
			
			iTween.FadeTo(groupBars[i].gameObject,iTween.Hash("alpha",0,"time",0.1f,"delay",0.0f+c*0.1f));
			iTween.MoveTo(groupBars[i].gameObject,iTween.Hash("position",new Vector3(-26.26728f,39.1451f,369.2119f),"time",0.8f,"delay",0.0f,"easetype","easeOutBack"));
			c++;
		}
		
		//cabecera
		iTween.MoveTo(groupLabels,iTween.Hash("position",new Vector3(-24.98649f,54.31594f,373.3357f),"time",0.5f,"delay",0.6f,"easetype","easeInOutBack"));
		iTween.FadeTo(groupLabels,iTween.Hash("alpha",0f,"time",0.3f,"delay",0.4f));
		
		//barra de abajo
		iTween.FadeTo(groupBarDown,iTween.Hash("alpha",0,"time",0.1f,"delay",1.1f));
		iTween.MoveTo(groupBarDown,iTween.Hash("position",new Vector3(-24.98648f,48.87413f,373.3357f),"time",0.4f,"delay",0.7f,"easetype","easeInBack"));
		iTween.ScaleTo(groupBG,iTween.Hash("scale",new Vector3(86.60529f,0f,6.149899f),"time",0.4f,"delay",0.7f,"easetype","easeInBack"));
		
		//barra de arriba
		iTween.MoveTo(groupBarUp,iTween.Hash("position",new Vector3(-188.112f,48.87413f,373.3357f),"time",0.5f,"delay",1.4f));
		iTween.FadeTo(title,iTween.Hash("alpha",0f,"time",0.3f,"delay",0.4f));
		
		Invoke("HidingFinished", 2f);
    }



	/// <summary>
	/// ArrayList.Sort orders a copy using ChampGroupTeam's own comparison, so
	/// Global.championship.groupTeams is not reordered.
	/// </summary>
	void FillTeams()
	{
		ChampGroupTeam[] g=Global.championship.groupTeams;
		
		System.Collections.ArrayList sorted= new System.Collections.ArrayList(g);
		sorted.Sort();
		
		g=sorted.ToArray(typeof(ChampGroupTeam)) as ChampGroupTeam[];

		// Requires at least four sorted teams and four bars, and shows only the first four.
		for(int i=0;i<4;i++)
			groupBars[i].FillInfo(g[i]);
	}
}
