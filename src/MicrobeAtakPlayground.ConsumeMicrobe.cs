using DG.Tweening;
using UnityEngine;

public partial class MicrobeAtakPlayground
{
    /// <summary>
    /// The main microbe reached a lane microbe: it stops its run, flies into the head and goes.
    /// The wanted kind fills the indicator and changes the wanted kind; another kind only gets a
    /// "be". Nothing counts once the game has ended.
    /// </summary>
    public void ConsumeMicrobe(Transform microbe, int number, float value)
    {
        if (finish)
        {
            return;
        }
        microbe.DOKill();
        microbe.DOMove(mainMicrobe.GetHeadCenter, 0.2f).OnComplete(() =>
        {
            Destroy(microbe.gameObject);
        });
        if (number == selectNumMicrobe)
        {
            mainMicrobe.Eats();
            indicator.fillAmount += value;
            countAte++;
            ChangeMicrobe();
            if (indicator.fillAmount >= 1)
            {
                End();
            }
        }
        else
        {
            mainMicrobe.Eats(true);
        }
    }
}
