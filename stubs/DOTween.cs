// Stand-in for DOTween's namespace, which the main menu names and calls nothing from.
namespace DG.Tweening
{
}
