/*
 * Serializable holder for one achievement's identity, texts, numeric type and state, step progress
 * and icon references.
 */
using System;

[Serializable]
public class TaltetixAchievement {
	public string id { get; set; }
	public string desc { get; set; }
	public string name { get; set; }
	public int type { get; set; }
	public int state { get; set; }
	public int curSteps { get; set; }
	public int totalSteps { get; set; }
	public string revealedIcon { get; set; }
	public string unlockIcon { get; set; }
}
