using UnityEngine;

/// <summary>
/// A trigger on the player's route that sets an AI train going.
/// </summary>
public class AITrigger : MonoBehaviour 
{
	public enum eTrigger { StartMovement }

	public eTrigger TriggerType;
	public TrainController AITrain;
	public float AIAccel = 5;

	public void StartAITrain()
	{
		AITrain.Accel = AIAccel;
		AITrain.Brake(false);
	}
}
