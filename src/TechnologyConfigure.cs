/// <summary>
/// One track of the skill screen (0 force, 1 aim, 2 spin, 3 trace, 4 time, 5 exp, 6 coins). Name,
/// Info, CueInfo, SkillType and SkillInfo are indexes into the language table; the icons are sprite
/// names. NeedPoints holds the points needed for each level and Effect the track's effect at each
/// level, both indexed by level from 0.
/// </summary>
public class TechnologyConfigure
{
	public int Name;

	public int Info;

	public string Icon;

	public string Box1Icon;

	public string Box2Icon;

	/// <summary>
	/// The cue given when the track is full.
	/// </summary>
	public int Cue2;

	public string Cue2Icon;

	public int CueInfo;

	public string SkillIcon;

	public int SkillType;

	public int SkillInfo;

	public int[] NeedPoints;

	public float[] Effect;
}
