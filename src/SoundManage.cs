using UnityEngine;
using WelrotecLib.Sounds;
/// <summary>
/// Maps integer sound IDs to audio clips: 1 is the button click, 2 to 11 select a BubblesClip
/// entry, and 12 to 19 play single game clips. Play fires the clip at once or, when a wait or delay
/// is given, only if CheckSoundById allows it. After the switch, the base PlaySound also runs with
/// the same arguments.
/// </summary>
public class SoundManage : SoundBase {
	//page-Builder	
	public AudioClip ButtonClip;
	
	
	//game level page
	public AudioClip[] BubblesClip;
	public AudioClip BeginClip;
	public AudioClip CompletedClip;
	public AudioClip FishDropClip;
	public AudioClip GameOverClip;
	public AudioClip GoldClip;
	public AudioClip LevelClear;
	public AudioClip SpopClip;
	public AudioClip WrongClip;
	
	public void PlaySound(int SoundId, float v=1,float wait=0,float delay=0)
	{
		switch (SoundId) {
			//page-Builder
		case 1: Play(ButtonClip,v,wait,SoundId,delay); break;

			
			//game level page
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
			// The index is SoundId minus 2, so ID 2 uses entry 0 and ID 11 uses entry 9; the array
			// needs at least ten clips.
			Play(BubblesClip[SoundId-2],v,wait,SoundId,delay);
			break;
		
		case 12: Play(BeginClip,v,wait,SoundId,delay); break;

			
		case 13: Play(CompletedClip,v,wait,SoundId,delay); break;
		case 14: Play(FishDropClip,v,wait,SoundId,delay); break;
			
		case 15: Play(GameOverClip,v,wait,SoundId,delay); break;


		case 16: Play(GoldClip,v,wait,SoundId,delay); break;
		case 17: Play(LevelClear,v,wait,SoundId,delay); break;


		case 18: Play(SpopClip,v,wait,SoundId,delay); break;
		case 19: Play(WrongClip,v,wait,SoundId,delay); break;



		}
		// This runs for every ID, including IDs no case matches.
		base.PlaySound (SoundId,v,wait,delay);

	}
	private void Play(AudioClip SoundClip,float v,float wait,int SoundId,float delay){
		// With zero wait and delay the clip plays immediately; otherwise it plays only when
		// CheckSoundById returns true.
		if(wait>0||delay>0)
		{
			if(CheckSoundById(SoundId,v,wait,delay)){
				audio.PlayOneShot(SoundClip,v);
			}
		}
		else
			audio.PlayOneShot(SoundClip,v);
	}
	
	public void StopSound(int SoundId)
	{
		base.StopSound (SoundId);
	}
			
	public void Dispose()
	{
		base.Dispose ();
		Destroy (gameObject);
	}

	void OnDestroy(){
		if(!deleted)
			Dispose();
	}
}
