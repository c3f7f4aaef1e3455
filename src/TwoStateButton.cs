/*
 * A button with a second visual state: it either swaps to an alternate sprite object, or, when
 * none is assigned, fades the button and its nearby children to half transparency.
 */
using UnityEngine;

public class TwoStateButton : Button
{
	public GameObject SecondStateSprite;
	
	
	protected override void Init()
	{
		base.Init();
	}
	
	/// <summary>
	/// Passing true shows the second state, and false restores the first.
	/// </summary>
	public void SecondState(bool second)
	{
		if ( SecondStateSprite != null )
		{
			this.GetComponent<SpriteRenderer> ().enabled = !second;
			SecondStateSprite.GetComponent<SpriteRenderer>().enabled = second;
			
		}
		else
		{
			// Without an alternate sprite, the second state is alpha 0.5 and the normal state is
			// full opacity.
			if ( second )
			{
				this.GetComponent<SpriteRenderer> ().color = new Color(1f, 1f, 1f, 0.5f) ; 
				SetTransparancy(0.5f);
			}
			else
			{
				this.GetComponent<SpriteRenderer> ().color = new Color(1f, 1f, 1f, 1f) ; 
				SetTransparancy(1);
			}
		}
	}
	
	
	public virtual void SetTransparancy(float transparancy)
	{
		this.GetComponent<SpriteRenderer> ().color = new Color(1f, 1f, 1f, transparancy) ; 
		// Only children and grandchildren are tinted, and deeper descendants keep their color;
		// mesh renderers are tinted through their material, with RGB reset to white.
		foreach ( Transform t in  transform)
		{
			if ( t.gameObject.GetComponent<SpriteRenderer>() != null )
				t.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, transparancy) ; 
			if ( t.gameObject.GetComponent<MeshRenderer>() != null )
				t.gameObject.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, transparancy) ; 
			foreach ( Transform t2 in  t.gameObject.transform)
			{
				if ( t2.gameObject.GetComponent<SpriteRenderer>() != null )
					t2.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, transparancy) ; 
				if ( t2.gameObject.GetComponent<MeshRenderer>() != null )
					t2.gameObject.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, transparancy) ; 
				
			}
		} 
	}
}
