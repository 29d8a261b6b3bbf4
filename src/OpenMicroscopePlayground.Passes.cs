using DG.Tweening;

public partial class OpenMicroscopePlayground
{
	/// <summary>
	/// True while a chain of Spatter passes runs. spotTween holds the spot's tween once the
	/// current pass's drop has landed, and is null while the drop is still flying.
	/// </summary>
	bool passes;

	/// <summary>
	/// The sight is on the microbe: a hit starts the passes unless they run already.
	/// </summary>
	void TargetCapture()
	{
		if (!passes)
		{
			passes = true;
			numberOfHits++;
			spotTween = null;
			Spatter();
		}
	}

	/// <summary>
	/// The sight left the microbe: a drop still flying is called back and its hit is lost. A
	/// landed pass stops by itself in NextPass.
	/// </summary>
	void TargetLoss()
	{
		if (passes && spotTween == null)
		{
			pipette.Drib.DOKill();
			pipette.Revert();
			numberOfHits--;
			passes = false;
		}
	}

	/// <summary>
	/// Called as each pass lands: the third landed hit wins, otherwise the passes go on while the
	/// sight stays on the microbe.
	/// </summary>
	void NextPass()
	{
		pipette.GetImageOBJ.fillAmount = countMixtureInPipette;
		spotTween = null;
		if (numberOfHits >= 3)
		{
			Win();
		}
		else if (targetCapture)
		{
			numberOfHits++;
			Spatter();
		}
		else
		{
			passes = false;
		}
	}
}
