/*
 * Categories numbered 0 to 4; Everything is a plain value, not a flag combination.
 */
using UnityEngine;

public enum NotificationType{
	None,
	KnowledgePass,
	Library,
	Shop,
	Everything
}
