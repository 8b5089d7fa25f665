/*
 * Draws a line graph of simulation results straight into the game view with GL calls. It switches
 * between two data sets: spins reached per run and money left per run. PlotGraph must run before
 * SetFinalBudgetGraphValues, because point spacing comes from the iteration array's length. Both
 * arrays hold screen-space points scaled between the origin and the axis-end markers. PostRender
 * draws whichever set ChangeGraph selected while drawLine is true, and SortValues reorders the
 * heights of both sets together.
 */
using UnityEngine;
using UnityEngine.UI;

public class Graph : MonoBehaviour {

    public Material mat;
    public Color lineColor;
    public float thickness;
    public RectTransform myRectTransform;
    public RectTransform endRectTransformX;
    public RectTransform endRectTransformY;
    public Text txtMiddleValue;
    public Text txtMaxValue;
    public Text txtYAxisTitle;
    public Button btnSort;
    public Button btnNext;
    public Button btnPrevious;
    public GameObject graphObject;

    public bool drawLine = false;

    /// <summary>
    /// Selects which point array PostRender draws; ChangeGraph flips it and updates the axis labels
    /// to match.
    /// </summary>
    GraphInfo graphInfo = GraphInfo.Iterations;

    /// <summary>
    /// Screen-space points for spins per run; its length also sets the point count and spacing for
    /// both graphs.
    /// </summary>
    Vector3[] linePosition;
    Vector3[] iterationFinalBudgets;
    int maxIteration = 0;
    float maxBudget = 0f;

    void Start()
    {
        // Camera.onPostRender is a static event, so PostRender runs after every camera renders.
        Camera.onPostRender += PostRender;
    }

    /// <summary>
    /// Builds the iteration points with maxIteration as the top of the Y axis and shows the graph;
    /// labels use integer halves, so a max of 1001 shows 500 in the middle.
    /// </summary>
    public void PlotGraph(float[] yValues, int maxIteration)
    {
        btnSort.interactable = true;
        linePosition = new Vector3[yValues.Length];
        this.maxIteration = maxIteration;
        FindPointsPosition(linePosition, maxIteration, yValues);
        graphObject.SetActive(true);
        txtMiddleValue.text = (maxIteration / 2).ToString();
        txtMaxValue.text = maxIteration.ToString();
        drawLine = true;
    }

    public void SetFinalBudgetGraphValues(float[] finalBudgets, float maxBudget)
    {
        iterationFinalBudgets = new Vector3[finalBudgets.Length];
        this.maxBudget = maxBudget;
        FindPointsPosition(iterationFinalBudgets, maxBudget, finalBudgets);
    }

    void FindPointsPosition(Vector3[] graphCoordinates, float maxY, float[] graphValues)
    {
        // X spacing is the axis width split by the point count: 500 units over 100 runs puts
        // points 5 units apart. Y is linear, so a value of 50 with maxY 100 and an axis 300 units
        // tall sits 150 units above the origin.
        float distance = (endRectTransformX.position.x - myRectTransform.position.x) / linePosition.Length;
        for (int i = 0; i < graphValues.Length; i++)
        {
            float lineHeight = graphValues[i] * (endRectTransformY.position.y - myRectTransform.position.y) / maxY;
            graphCoordinates[i].x = myRectTransform.position.x + (i * distance);
            graphCoordinates[i].y = myRectTransform.position.y + lineHeight;
            graphCoordinates[i].z = 80;
        }
    }

    /// <summary>
    /// Returns the array matching graphInfo, or null for any other value.
    /// </summary>
    Vector3[] GetActiveGraphPoints()
    {
        if(graphInfo == GraphInfo.Iterations)
        {
            return linePosition;
        }
        else if(graphInfo == GraphInfo.FinalBudget)
        {
            return iterationFinalBudgets;
        }

        return null;
    }

    //To show the lines in the game window whne it is running
    public void PostRender(Camera cam)
    {
        if (!drawLine) { return; }
        if (!mat)
        {
            return;
        }

        mat.SetPass(0);
        // GL.LINES takes vertices in pairs, so each pair draws one segment between neighbouring
        // points.
        GL.Begin(GL.LINES);
        GL.Color(lineColor);
        // Both graphs loop over linePosition's length; the budget array matches it because both
        // are filled from the same run count.
        for (int i = 0; i < linePosition.Length - 1; i++)
        {
            GL.Vertex(GetActiveGraphPoints()[i]);
            GL.Vertex(GetActiveGraphPoints()[i + 1]);
        }

        //add thickness maker
        for (int i = 0; i < linePosition.Length - 1; i++)
        {
            // The same polyline is repeated shifted up and down by thickness, so three parallel
            // lines read as one thicker stroke.
            GL.Vertex(GetActiveGraphPoints()[i] + Vector3.up * thickness);
            GL.Vertex(GetActiveGraphPoints()[i + 1] + Vector3.up * thickness);
        }
        for (int i = 0; i < linePosition.Length - 1; i++)
        {
            GL.Vertex(GetActiveGraphPoints()[i] + Vector3.down * thickness);
            GL.Vertex(GetActiveGraphPoints()[i + 1] + Vector3.down * thickness);
        }

        GL.End();
    }
   
    public void CloseGraphWindow()
    {
        // Clearing drawLine makes PostRender return early, even though it stays subscribed.
        drawLine = false;
        graphObject.SetActive(false);
    }

    public void SortValues()
    {
        // Stays disabled until PlotGraph loads fresh data.
        btnSort.interactable = false;
        // Only Y is sorted while X stays put, so the graph becomes an ordered curve of the same
        // values. Y is linear in the value, so sorting heights gives the same order as sorting
        // values.
        float[] y_axisValues = new float[linePosition.Length];

        //Sort iterations graph values
        for (int i = 0; i < linePosition.Length; i++)
        {
            y_axisValues[i] = linePosition[i].y;
        }
        Quicksort.Sort(y_axisValues, 0, y_axisValues.Length - 1);
        for(int i = 0; i < y_axisValues.Length; i++)
        {
            linePosition[i].y = y_axisValues[i];
        }

        //Sort budget graph values
        for (int i = 0; i < linePosition.Length; i++)
        {
            // Reads the budget array with linePosition's length, so SetFinalBudgetGraphValues must
            // already have run.
            y_axisValues[i] = iterationFinalBudgets[i].y;
        }
        Quicksort.Sort(y_axisValues, 0, y_axisValues.Length - 1);
        for (int i = 0; i < y_axisValues.Length; i++)
        {
            iterationFinalBudgets[i].y = y_axisValues[i];
        }
    }

    /// <summary>
    /// Next is usable only on the iteration graph and Previous only on the budget graph.
    /// </summary>
    public void ChangeGraph()
    {
        if(graphInfo == GraphInfo.Iterations)
        {
            graphInfo = GraphInfo.FinalBudget;
            txtMiddleValue.text = Mathf.Round(maxBudget/2).ToString();
            txtMaxValue.text = Mathf.Round(maxBudget).ToString();
            txtYAxisTitle.text = "Dinheiro máximo";
            btnNext.interactable = false;
            btnPrevious.interactable = true;
        }
        else if(graphInfo == GraphInfo.FinalBudget)
        {
            graphInfo = GraphInfo.Iterations;
            txtMiddleValue.text = (maxIteration / 2).ToString();
            txtMaxValue.text = maxIteration.ToString();
            txtYAxisTitle.text = "Iterações";
            btnNext.interactable = true;
            btnPrevious.interactable = false;
        }
    }
}
