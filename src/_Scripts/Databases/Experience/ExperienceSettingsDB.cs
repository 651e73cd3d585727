/*
 * Asset of level-to-required-experience entries, looked up by level number after clamping into the
 * configured range.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ExperienceSettingsDB : ScriptableObject
{
	[SerializeField]
	private List<ExperienceInfo> experienceInfos;

	public List<ExperienceInfo> ExperienceInfos
	{
		get
		{
			return experienceInfos;
		}
	}

	public ExperienceInfo GetExperienceInfo(int level)
	{
		// Clamps between 0 and the last entry's Level, so the list must end with the highest
		// level. With levels 0 to 50, a request for 70 reads level 50 and -3 reads level 0. An
		// empty list makes Last throw.
		level = Mathf.Clamp(level, 0, experienceInfos.Last().Level);
		// A level missing from the list gives null, and GetTotalExpRequiredForLevel then throws on
		// it.
		return experienceInfos.Where(x => x.Level == level).FirstOrDefault();
	}

	public int GetTotalExpRequiredForLevel(int level)
	{
		return GetExperienceInfo(level).ExpRequired;
	}
}

[System.Serializable]
public class ExperienceInfo
{
	[SerializeField]
	private int level;

	[SerializeField]
	private int expRequired;

	public ExperienceInfo(int level, int expRequired)
	{
		this.level = level;
		this.expRequired = expRequired;
	}

	public int Level
	{
		get
		{
			return level;
		}
	}

	public int ExpRequired
	{
		get
		{
			return expRequired;
		}
	}
}
