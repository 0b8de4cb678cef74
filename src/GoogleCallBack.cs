/*
 * Declares one callback, closedCallBack, that implementers run on a close.
 */
using UnityEngine;

public interface GoogleCallBack 
{
	void closedCallBack();
}
