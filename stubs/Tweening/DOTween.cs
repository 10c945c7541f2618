// Stand-in for DOTween (a tweening kit): the scripts only import its namespace, so it holds one empty type.
namespace DG.Tweening
{
	public static class DOTween
	{
	}
}
