/*
 * Leftover helmet prop. Create loads the prefab named after the type from Resources, places it at
 * y 0 under the parent and scales its model. Player contact reflects the sword where a ray toward
 * the sword's collider hits the PlayerAttack layer.
 */
using UnityEngine;

public class EmptyHelmet : MonoBehaviour {

	public GameObject model;

	public static EmptyHelmet Create(Transform parent, Vector3 position, Vector3 localScale)
	{
		position.y = 0;
		EmptyHelmet emptyHelmetPrefab = Resources.Load<EmptyHelmet>(typeof(EmptyHelmet).Name);
		EmptyHelmet emptyHelmet = (EmptyHelmet)GameObject.Instantiate(emptyHelmetPrefab);
		emptyHelmet.transform.parent = parent;
		emptyHelmet.transform.position = position;

		emptyHelmet.model.transform.localScale = localScale;


		return emptyHelmet;
	}

	private void OnTriggerEnter(Collider collider)
	{
		
		if(collider.CompareTag("Player"))
		{
			RaycastHit hit;
			Vector3 directionSwordToCenter = (Player.Instance.swordModel.collider.position - transform.position).normalized;
			if(Physics.Raycast(transform.position, directionSwordToCenter, out hit, Mathf.Infinity, LayerMask.GetMask("PlayerAttack")))
			{
				Player.Instance.reflectSword(hit.point);
			}
			
		}
	}
}
