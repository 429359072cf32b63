/*
 * Requires items to be comparable with T and to carry a readable, writable integer HeapIndex.
 */
using System;

public interface IHeapItem<T>: IComparable<T>
{
	int HeapIndex{
		get;
		set;
	}
}
