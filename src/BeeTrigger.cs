using UnityEngine;

// Sets a hornet swarm out, which is gone once dissipateTimer has counted down
public class BeeTrigger : MonoBehaviour
{
    public BeeSwarm bees;
    public float dissipateTimer = 10f;

    private bool triggered;

    public void Trigger()
    {
        triggered = true;
        bees.gameObject.SetActive(true);
    }

    void Update()
    {
        if (triggered && dissipateTimer > 0f)
        {
            dissipateTimer -= Time.deltaTime;
            if (dissipateTimer <= 0f)
            {
                bees.gameObject.SetActive(false);
            }
        }
    }

    // The hive falling on Ananse (or his basket) sets its bees on him
    void OnCollisionEnter(Collision other)
    {
        if (other.transform.name.StartsWith("Anansi"))
        {
            Trigger();
        }
    }
}
