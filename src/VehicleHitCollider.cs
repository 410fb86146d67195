/*
 * Respawns the player through DamageVehicle when this trigger meets an Obstacle, ignoring hits
 * during a one-second grace period at the start and after each hit.
 */
using UnityEngine;

public class VehicleHitCollider : MonoBehaviour
{
  private float timer = 1f;
  private float defaultTimer = 1f;

  private void Update()
  {
    if (this.timer <= 0.0f)
      return;
    this.timer -= Time.deltaTime;
  }

  private void OnTriggerEnter(Collider obj)
  {
    if (this.timer > 0.0f || obj.tag != "Obstacle")
      return;
    GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>().DamageVehicle();
    this.timer = this.defaultTimer;
  }
}
