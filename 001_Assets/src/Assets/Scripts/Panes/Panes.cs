/*
 * Serializable holder that groups references to the menu panes in one field set, so they can be
 * assigned together in the Unity Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Panes {

	public MainPane main;
	public NationPickPane nationPick;
	public StadiumPickPane stadiumPick;
	public ChampGroupPane champGroup;
	public ChampLadderPane champLadder;
	public ChampLoadPane champLoad;
	public ChampWonPane champWon;
	public ChampEliminatedPane champEliminated;
	public MPWaitingPane mpWaiting;
	public MPModePickPane mpModePick;
	public MPArenaPane mpArena;
	public ChallengePane challengePane;
	public ChampPane champPane;

}
