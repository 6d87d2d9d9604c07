/*
 * Animates a floating score image that starts at scale 3 and nearly opaque. A repeating 0.01 s
 * tick shrinks it by 0.1 per tick until it drops below scaleLimit, then fades its alpha by 0.1 per
 * tick. Once the alpha reaches zero it stops ticking and, unless isDestroyable is off, destroys
 * its GameObject. The sprite setter picks a score image; customSprite switches to a larger, slower
 * run.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * This class created for the floating score.
 * When instantiate, the GameObject appears larger and lightly coloured. For floating it becomes less in scale and color.
 */
public class FadeAndSlide : MonoBehaviour {

	private RectTransform trans;
	private Image image;
	private float speed;
	private float scaleLimit;
	private Vector2 startScale;
	private Color c;
	public bool isDestroyable = true;

	private void Awake(){
		trans = this.gameObject.GetComponent<RectTransform>();
		image = this.gameObject.GetComponent<Image>();
		speed = -0.1f;
		scaleLimit = 1f;
		startScale = new Vector2(3f, 3f);
		c = new Color(1,1,1,0.9f);

		trans.transform.localScale = startScale;
		image.color = c;
	}

	private void Start(){
		this.InvokeRepeating("animate", 0, 0.01f);
	}

	private void animate(){
		// Shrinking and fading never overlap: fading begins only after x falls below the limit.
		// For example, 3 minus twenty steps of 0.1 lands at about 1.
		if(trans.transform.localScale.x >= scaleLimit){
			startScale.Set(startScale.x + speed, startScale.y + speed);
			trans.transform.localScale = startScale;
		}else{
			c.a += speed;
			image.color = c;

		}

		// Alpha starts at 0.9, so about nine fade ticks bring it to zero.
		if(c.a <= 0){
			this.CancelInvoke("animate");
			if(isDestroyable){
				Destroy(this.gameObject);
			}
		}
	}

	public int sprite{
		set{
			// Values other than 10, 50, 70, 100 and 200 leave the current sprite unchanged.
			switch(value){
				
				case 10:
					image.sprite = GameGraphics.SCORES_10;
					break;

				case 50:
					image.sprite = GameGraphics.SCORES_50;
					break;

				case 70:
					image.sprite = GameGraphics.SCORES_70;
					break;

				case 100:
					image.sprite = GameGraphics.SCORES_100;
					break;

				case 200:
					image.sprite = GameGraphics.SCORES_200;
					break;
			}
		}
	}

	public Sprite customSprite{
		set{
			// Speed is halved on every assignment, so one set gives -0.05 per tick, shrinking from
			// 7 toward 5.
			startScale.Set(7f, 7f);
			scaleLimit = 5f;
			speed = speed * 0.5f;
			trans.transform.localScale = startScale;
			image.sprite = value;
		}
	}

}
