/*
 * Sorts arrays in place by recursive quicksort: one overload orders Transforms by ascending
 * localPosition.y, the other orders floats ascending. low and high are inclusive, so a whole array
 * is sorted with Sort(a, 0, a.Length - 1), and a range of zero or one element returns at once.
 * Already sorted input peels off one element per partition, so recursion depth equals the length.
 */
using UnityEngine;

public class Quicksort
{

    public static void Sort(Transform[] input, int low, int high)
    {
        int pivot = 0;
        if (low < high)
        {
            pivot = Partition(input, low, high);
            Sort(input, low, pivot - 1);
            Sort(input, pivot + 1, high);
        }
    }

    //Also sorts "input"
    private static int Partition(Transform[] input, int low, int high)
    {
        // Last element is the pivot; trace for [3,1,2]: 1 is swapped to the front, then the pivot
        // moves to index 1, giving [1,2,3] and returning 1.
        float pivot = input[high].localPosition.y;
        int i = low - 1;
        for (int j = low; j < high; j++)
        {
            if (input[j].localPosition.y <= pivot)
            {
                i++;
                Swap(input, i, j);
            }
        }
        Swap(input, i + 1, high);
        return i + 1;
    }

    public static void Sort(float[] input, int low, int high)
    {
        int pivot = 0;
        if (low < high)
        {
            pivot = Partition(input, low, high);
            Sort(input, low, pivot - 1);
            Sort(input, pivot + 1, high);
        }
    }

    //Also sorts "input"
    private static int Partition(float[] input, int low, int high)
    {
        float pivot = input[high];
        int i = low - 1;
        for (int j = low; j < high; j++)
        {
            if (input[j] <= pivot)
            {
                i++;
                Swap(input, i, j);
            }
        }
        Swap(input, i + 1, high);
        return i + 1;
    }

    private static void Swap<T>(T[] arr, int a, int b)
    {
        T temp = arr[a];
        arr[a] = arr[b];
        arr[b] = temp;
    }
}
