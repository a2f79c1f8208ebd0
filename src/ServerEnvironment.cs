/*
 * Server targets: None (0), Development (1) and Production (2).
 */
using UnityEngine;

public enum ServerEnvironment{
    None,
    Development,
    Production
}
