/*
 * A stationary enemy that, when attacking, spawns a projectile and launches it from attackPivot
 * toward the player, but only while the player is within aggroRadius; its Update and other
 * overrides do nothing.
 */
using UnityEngine;

public class Turret : BaseEnemy
{
    public GameObject projetilPrefab;
    public Transform attackPivot;

    public override void endAttack()
    {

    }

    public override void processAttack()
    {
        var distance = Vector3.Distance(transform.position, Player.Instance.transform.position);
        if (distance <= aggroRadius)
        {
            var direction = (Player.Instance.transform.position - transform.position).normalized;
            var projetil = (GameObject)Instantiate(projetilPrefab, Vector3.zero, Quaternion.identity);
            var script = projetil.GetComponent<Projetil>();
            script.activate(attackPivot.position, direction);
        }
    }

    public override void Update()
    {

    }

    protected override void OnDie()
    {

    }

    protected override void OnEndVulnerability()
    {

    }

}
