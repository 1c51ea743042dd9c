/*
 * At start, gives every particle already alive in the system one shared colour, taken from a
 * random point along the gradient.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class RandomColor : MonoBehaviour 
{
    ParticleSystem m_System;
    ParticleSystem.TrailModule t_System;
    ParticleSystem.Particle[] m_Particles;
    public Gradient grad;
    bool played;

    void Start()
    {
        InitializeIfNeeded();
        // Only particles already emitted when Start runs are recoloured; later particles keep
        // their normal start colour.
        int count = m_System.GetParticles(m_Particles);

        float rand = Random.Range(0f, 1f);
        for (int i = 0; i < count; i++) m_Particles[i].startColor = grad.Evaluate(rand);
        m_System.SetParticles(m_Particles, count);
        played = true;
    }

    void InitializeIfNeeded()
    {
        if (m_System == null) m_System = GetComponent<ParticleSystem>();
        // The buffer is grown to maxParticles so GetParticles can return every live particle.
        if (m_Particles == null || m_Particles.Length < m_System.main.maxParticles) m_Particles = new ParticleSystem.Particle[m_System.main.maxParticles];
    }
}
