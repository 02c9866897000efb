using UnityEngine;

/// <summary>
/// TapJoy offers: what the service says was earned is added to the Z-Bucks.
/// </summary>
public class TapJoyController : MonoBehaviour
{
	public void ClaimTapJoyCurrency()
	{
		GameObject constantObj = GameObject.FindWithTag("ConstantObj");
		int points = TapJoyBinding.GetTapPoints();
		
		if(constantObj && points > 0)
		{
			constantObj.GetComponent<ConstantObj>().AddToZBucks(points);
			TapJoyBinding.SpendTapPoints(points);
		}
	}
}
