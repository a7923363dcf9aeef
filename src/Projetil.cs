/*
 * A fireball moved by its rigidbody at 8 units per second along the given direction, with a
 * particle trail from ParticleManager. activate must run before the first FixedUpdate, which moves
 * the trail. The fireball is destroyed after travelling 20 units from its start or on any
 * collision. Hitting the Player plays a sound and deals damage.
 */
using UnityEngine;

public class Projetil : MonoBehaviour {

	private Rigidbody body;
	private Vector3 origin = Vector3.zero;
  private Vector3 velocity = Vector3.zero;

  private ParticleSystem particles;

	void Awake() {
		body = GetComponent<Rigidbody>();
	}

	void FixedUpdate() {
    // Time.deltaTime inside FixedUpdate is the fixed step, so each step moves velocity times that
    // step.
    body.MovePosition(body.position + velocity * Time.deltaTime);

    particles.transform.position = transform.position;

		if (Vector3.Distance(origin, transform.position) > 20) {
      // The trail is stopped rather than destroyed, so its particles can finish on their own.
      particles.Stop(true);
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision collision) {
		Player player = collision.gameObject.GetComponent<Player>();
		if (player != null) {
			Vector3 pos = transform.position;
			// The hit point is flattened to the player's height before it is passed to takeDamage.
			pos.y = player.transform.position.y;
      AudioManager.Instance.playPlayerHitFireball();
			player.takeDamage(pos);
		}

    var target = Quaternion.Euler(301.86F, 180F, 180F);
    ParticleManager.Instance.playPlayerHitByTurret(transform.position, target);
    particles.Stop(true);
    Destroy(gameObject);
	}

  public void activate(Vector3 position, Vector3 direction) {
    origin = position;
    transform.position = position;
    // Clearing the physics velocities leaves the MovePosition step as the only motion.
    body.velocity = Vector3.zero;
    body.angularVelocity = Vector3.zero;
    velocity = direction * 8;
    particles = ParticleManager.Instance.playTrailProjectil(
      transform.position, Quaternion.Euler(270F, 0F, 0F)
    );
  }
}
