/*
 * Enemy block whose colour, armour multiplier, immunity and collectible drop are chosen by Type
 * but held back until its armour first reaches zero. That first zero opens the block instead of
 * destroying it: armour is refilled, the held settings are applied and the later children are told
 * to animate.
 */
using UnityEngine;

public class BlockShip : Ship {
	public const string IMMUNE = "immune";
	public const string HARD = "hard";
	public const string NORMAL = "normal";
		
	public const float SIZE = 2.5f;

	private Color nc = new Color(0.1f, 0.5f, 0.1f, 1f);
	private Color hc = new Color(1f, 0.55f, 0.2f, 1f);
	private Color ic = new Color(1f, 0.1f, 0.1f, 1f);
	private Color applicableColor;
	
	private string type;
	private bool isOpen;
	private bool delayedImmune;
	private bool delayedCollectible;
	private int armorMult = 1;
	
	public string Type {
		get {	return type;		}
		set { 	
			type = value;
			switch(value) {
				case NORMAL:
					applicableColor = nc;
					delayedImmune = false;
					delayedCollectible = false;
					break;
				case HARD:
					applicableColor = hc;
					armorMult = 2;
					delayedImmune = false;
					delayedCollectible = true;
					break;
				case IMMUNE:
					applicableColor = ic;
					delayedImmune = true;
					delayedCollectible = true;
					
					// totalUnits should be priori known but this case is abstract
					// once immune - will not be destroyed by anything, so it will be canceled to be taken as destruction condition
					WaveConnect.sb.totalUnits--;
					break;
			}
		}
	}
	
	public override int Armor
	{
		get { return base.Armor;  }
		set 
		{
			if(!isOpen) {
				if(value != 0) {
					base.Armor = value;
				} else {
					// open block
					isOpen = true;
					// HARD doubles HP here and doubles scoresWorth below. For example, HP 10
					// becomes armour 20 and 100 points become 200. Other types keep multiplier 1.
					shipLoadout.HP = shipLoadout.HP * armorMult;
					base.Armor = shipLoadout.HP;
					
					gameObject.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().material.color = applicableColor;
					immune = delayedImmune;
					dropsCollectible = delayedCollectible;
					scoresWorth *= armorMult;
					createExplosion();
					
					// commands turrents and walls to go down
					for(int i = 5; i < gameObject.transform.childCount; i++) {
						transform.GetChild(i).gameObject.GetComponent<MoveTo>().AllowAnimation = true;
					}
				}
				
			} else {
				// Once the block is open, armour changes pass straight through, so the next zero
				// is handled by the base class.
				base.Armor = value;
			}		
		}
	}

	void Awake () {
		isEnemy = true;
		scoresWorth = 100;
		castExplosion = true;
		isInteruptable = false;	
		alternateFlyOutSound = true;
	}
}
