using UnityEngine;

public class ParticleAutoDelete : MonoBehaviour {

    private ParticleSystem ps;

    private TouchEffectManager em;

    // Use this for initialization
    void Start () {
        ps = GetComponent<ParticleSystem>();
    }
    
    // Update is called once per frame
    void Update () {

        // SetEffectManager must have been called by now. Destroy takes effect at the end of the
        // frame, so notifying the manager afterwards still runs.
        if (ps.IsAlive() == false) 
        {
            Destroy(gameObject);

            em.DestroyedEffect();
        }
    }

    public void SetEffectManager(TouchEffectManager manager) 
    {
        em = manager;
    }
}
