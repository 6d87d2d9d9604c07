/*
 * A base projectile whose trigger handler reacts only to opposite-side ships and shells. A
 * non-immune ship loses one armor and is interrupted if it survives and is interruptible, while an
 * immune field ship shows its field effect. An opposing shell is destroyed if its
 * destroyOnCollision is set. Any opposing contact spawns an impact effect that lasts 2 s and plays
 * the impact sound.
 */
using UnityEngine;

public class Shell : MonoBehaviour
{
	public bool isEnemy;

	public Transform father;

	private GameObject collidingObj;

	private GameObject impact;

	private Ship ship;

	private Shell shell;

	public bool destroyOnCollision = true;

	private bool isShip;

	private bool isShell;

	private bool vsShip;

	private bool vsShell;

	private float interuptionX;

	private float interuptionZ;

	public void OnTriggerEnter(Collider obj)
	{
		collidingObj = obj.gameObject;
		ship = collidingObj.GetComponent<Ship>();
		shell = collidingObj.GetComponent<Shell>();
		isShip = ship != null;
		isShell = shell != null;
		vsShip = isShip && isEnemy != ship.isEnemy;
		vsShell = isShell && isEnemy != shell.isEnemy;
		if (vsShip)
		{
			if (!ship.immune)
			{
				ship.Armor--;
				if (ship.armor > 0 && ship.isInteruptable)
				{
					ship.interrupt();
				}
			}
			else if (ship.isField)
			{
				ship.fieldFx.SetActive(true);
			}
		}
		if (vsShell && shell.destroyOnCollision)
		{
			Destroy(collidingObj);
		}
		if (vsShip || vsShell)
		{
			impact = Instantiate(GameStage.psImpact, transform.position, collidingObj.transform.rotation);
			Destroy(impact, 2f);
			if (destroyOnCollision)
			{
				Destroy(gameObject);
			}
			GameSound.Impact.Play();
		}
	}
}
