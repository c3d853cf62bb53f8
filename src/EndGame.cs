/*
 * Runs in the ending scene. It reads the PlayStats object carried over from gameplay, sets which
 * characters survive and shows the final money.
 */
using UnityEngine;

[System.Serializable]
public class EndGame : MonoBehaviour {

	public PlayStats stats;
	public EndGameCharacter panda;
	public EndGameCharacter friend;
	public EndGameCharacter gramps;
	public EndGameCharacter player;
	
	public UnityEngine.UI.Text moneyText;
	
	// Use this for initialization
	public virtual void Start () {
		stats = (PlayStats) GameObject.Find("PlayStats").GetComponent(typeof(PlayStats));
		panda.survives = stats.savedPanda;
		gramps.survives = stats.savedGrandpa;
		friend.survives = stats.savedFriend;
		player.survives = stats.survived;
		
		moneyText.text = "$" + stats.money;
	}
}
