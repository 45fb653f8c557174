// The start's assets: the prefabs and sounds that Unity's Resources folders would hold (see ../shared/SCENES.md).
using UnityEngine;
using UnityEngine.Audio;

namespace Game
{
	public static partial class Prefabs
	{
		public static void Register()
		{
			Resources.Register("Audio/Sound_Mixer", () => new AudioMixer());
			// No art: every sound a script loads is a blank clip of its name.
			Resources.Fallback = path => path.StartsWith("Sounds/") ? new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) } : null;
		}
	}
}
