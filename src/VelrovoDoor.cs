/*
 * Declares a MonoBehaviour whose only member is an HttpClient field.
 */
using CI.HttpClient;
using UnityEngine;

public class VelrovoDoor : MonoBehaviour {
    HttpClient _httpClient;
}
