/*
 * Sound effect identifiers numbered zero to four, passed to ManagerSound.Instance.PlaySoundEffect.
 */
using UnityEngine;

public enum Sounds
{
	eat = 0,
	eatKl = 1,
	fire = 2,
	hit = 3,
	jump = 4,
};
