/*
 * An empty component that takes the Service.SharedService and Service.PerformanceService types but
 * adds no members.
 */
using UnityEngine;

public class PerformanceUtil : MonoBehaviour, Service.SharedService, Service.PerformanceService
{
}
