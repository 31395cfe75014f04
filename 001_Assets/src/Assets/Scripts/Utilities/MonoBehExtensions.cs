/*
 * Lets Unity's string-based Invoke and coroutine calls take method delegates instead of names.
 * Each helper passes on only task.Method.Name, so the delegate's target object is ignored. Unity
 * looks that name up on monoBeh, so the method must be a member of that behaviour; a lambda or
 * anonymous method has no such member. The Re- variants cancel or stop everything with that name
 * first, so afterwards only the newly scheduled call or coroutine of that name remains.
 */
using UnityEngine;
using System.Collections;

public static class MonoBehExtensions
{
	public delegate void Task();
	public delegate IEnumerator CoroutineTask();
	
	public static void Invoke(this MonoBehaviour monoBeh, Task task, float newTime)
	{
		string name = task.Method.Name;
		monoBeh.Invoke( name, newTime );
	}
	
	public static void Reinvoke(this MonoBehaviour monoBeh, Task task, float newTime)
	{
		string name = task.Method.Name;
		
		monoBeh.CancelInvoke( name );
		monoBeh.Invoke( name, newTime );
	}
	
	public static void Reinvoke(this MonoBehaviour monoBeh, string funcName, float newTime)
	{		
		monoBeh.CancelInvoke( funcName );
		monoBeh.Invoke( funcName, newTime );
	}
	
	public static void CancelInvoke(this MonoBehaviour monoBeh, Task task)
	{
		string name = task.Method.Name;
		monoBeh.CancelInvoke( name );
	}
	
	public static bool IsInvoking(this MonoBehaviour monoBeh, Task task)
	{
		return monoBeh.IsInvoking( task.Method.Name );
	}
	
	public static void InvokeRepeating(this MonoBehaviour monoBeh, Task task, float delay, float rate)
	{
		string name = task.Method.Name;
		
		monoBeh.InvokeRepeating( name, delay, rate );
	}
	
	public static void ReinvokeRepeating(this MonoBehaviour monoBeh, Task task, float delay, float rate)
	{
		string name = task.Method.Name;
		
		monoBeh.CancelInvoke( name );
		monoBeh.InvokeRepeating( name, delay, rate );
	}
	
	
	/// <summary>
	/// Started by name, so StopCoroutine with the same name, as used below, can stop it.
	/// </summary>
	public static Coroutine StartCoroutine(this MonoBehaviour monoBeh, CoroutineTask task)
	{
		return monoBeh.StartCoroutine( task.Method.Name );
	}
	
	public static void StopCoroutine(this MonoBehaviour monoBeh, CoroutineTask task)
	{
		string name = task.Method.Name;
		monoBeh.StopCoroutine( name );
	}
	
	
	public static Coroutine RestartCoroutine(this MonoBehaviour monoBeh, string coroName)
	{
		monoBeh.StopCoroutine( coroName );
		return monoBeh.StartCoroutine( coroName );
	}
	
	public static Coroutine RestartCoroutine(this MonoBehaviour monoBeh, CoroutineTask task)
	{
		monoBeh.StopCoroutine( task.Method.Name );
		return monoBeh.StartCoroutine( task.Method.Name );
	}
}
