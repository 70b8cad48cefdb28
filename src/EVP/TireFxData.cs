/*
 * Plain data holder whose public fields start at -1, null or zero, with no behavior.
 */
namespace EVP
{

public class TireFxData
{
    public int lastMarksIndex = -1;
    public TireMarksRenderer lastRenderer = null;

    public float marksDelta = 0.0f;
    public float lastParticleTime = -1.0f;

    public TireParticleEmitter lastEmitter = null;

    public float slipTime = 0.0f;

}

}
