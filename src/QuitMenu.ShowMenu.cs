using DG.Tweening;
using UnityEngine;

public partial class QuitMenu
{
	/// <summary>
	/// Shows the menu when hidden and hides it when shown; ignored while it moves.
	/// </summary>
	public void ShowMenu()
	{
		if (isMoving)
			return;

		isMoving = true;
		menuShown = !menuShown;
		// Unscaled time, so the menu also moves while the game is paused.
		seq = DOTween.Sequence().SetUpdate(true);

		if (menuShown)
		{
			BackObject.SetActive(true);
			PanelRaycaster.enabled = true;
			QuitMenuPanel.localPosition = MenuShift;
			seq.Append(QuitMenuPanel.DOLocalMove(Vector3.zero, AnimationDuration));
			seq.Join(BackPanel.DOFade(TargetAlpha, AnimationDuration));
			seq.OnComplete(() => isMoving = false);
		}
		else
		{
			PanelRaycaster.enabled = false;
			seq.Append(QuitMenuPanel.DOLocalMove(MenuShift, AnimationDuration));
			seq.Join(BackPanel.DOFade(0, AnimationDuration));
			seq.OnComplete(OnCompleteHide);
		}
	}
}
