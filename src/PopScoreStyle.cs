using Welrotec.Core.Display;
using Welrotec.Core.Events;

/// <summary>
/// The points a popped balloon earned, shown where it popped. It rises and fades for a second, then
/// removes itself.
/// </summary>
public class PopScoreStyle : DisplayObjectContainer
{
	public GameScoreScript Num_link;

	private GameScoreScript NumObject;
	private int life = 30;

	public PopScoreStyle()
	{
	}

	/// <summary>Shows the score, moved by xx, yy from the place the page gave.</summary>
	public void init(int score, float xx, float yy)
	{
		NumObject = UnityEngine.Object.Instantiate(Num_link);
		addChild(NumObject, true);
		NumObject.init();
		NumObject.setNumber(score);
		x += xx;
		y += yy;
		addEventListener(Event.ENTER_FRAME, riseHandle);
	}

	private void riseHandle()
	{
		y -= 1.5f;
		life--;
		alpha = life / 30f;
		if (life <= 0)
		{
			Dispose();
		}
	}

	public void Dispose()
	{
		clearEvents();
		base.Dispose();
	}
}
