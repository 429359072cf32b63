/*
 * Implementers run one attack AI step in UpdateAI_AtkProcess, with no arguments or result.
 */
using UnityEngine;

public interface IAI_Process
{
	void UpdateAI_AtkProcess();
}
