/// <summary>
/// Limits a per-frame update to fps updates a second: update adds the frame time and returns true
/// once a whole step of 1/fps seconds has passed.
/// </summary>
public class FrameRateManager
{
	public int fps = 30;
	private float m_fElapsed = 0f;

	public bool update(float _fDeltaTime)
	{
		m_fElapsed += _fDeltaTime;
		float fStep = fps > 0 ? 1f / fps : 0f;
		if (m_fElapsed < fStep)
			return false;
		m_fElapsed -= fStep;
		// After a long frame only one step is kept, so updates never pile up.
		if (m_fElapsed > fStep)
			m_fElapsed = 0f;
		return true;
	}
}
