using UnityEngine;

public class VehicleHitCollider : MonoBehaviour
{
  private float timer = 1f;
  private float defaultTimer = 1f;

  private void Update()
  {
    if ((double) this.timer <= 0.0)
      return;
    this.timer -= Time.deltaTime;
  }

  private void OnTriggerEnter(Collider obj)
  {
    if ((double) this.timer > 0.0 || !(obj.tag == "Obstacle"))
      return;
    GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>().DamageVehicle();
    this.timer = this.defaultTimer;
  }
}
