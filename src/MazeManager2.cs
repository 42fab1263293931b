/*
 * Hexagon-only maze generator whose Start builds the color grid, draws a two-color preview and
 * logs the elapsed milliseconds. Cells live in a (2*size-1) square array in axial coordinates, and
 * the corners where |i-j| >= size hold -1. initialize draws random colors, then runs 400 row-major
 * sweeps. In each sweep every cell picks a rhombus made of itself, one neighbor and the two cells
 * touching both, and switches color if the other three all share one. placeTiles, called
 * separately, instantiates edge and color prefabs and records colored positions in the
 * GameManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MazeManager2 : MonoBehaviour
{   
    /// <summary>
    /// Hexagon radius; the default 16 gives a 31 by 31 array with 721 cells inside.
    /// </summary>
    public int size = 16;
    /// <summary>
    /// Color per cell, or -1 outside the hexagon; initialize replaces the array.
    /// </summary>
    public int[,] Maze = new int[0, 0];
    /// <summary>
    /// Color count used by generation. It is not taken from casetests, so placeTiles indexes
    /// casetests with values up to NbrColor-1.
    /// </summary>
    public int NbrColor = 2;
    
    /// <summary>
    /// When false, updateTile does nothing and the random colors stay as drawn.
    /// </summary>
    public bool hasBorder = true;
    
    /// <summary>
    /// placeTiles adds each colored cell's position to this object's list for that color.
    /// </summary>
    [SerializeField] private GameManager gameManager;

    public int xmin;
    public int ymin;
    
    
    /// <summary>
    /// Plain prefab used for every inside cell in show and for the edge cells in placeTiles.
    /// </summary>
    public GameObject casetest;
    
    public System.Random rnd;
    
    /// <summary>
    /// Color prefabs indexed by the value stored in Maze.
    /// </summary>
    [SerializeField] public List<GameObject> casetests;

    
    // Start is called before the first frame update
    void Start()
    {
        // The timing covers generation and the preview only; placeTiles is not called here.
        long startTime = DateTimeOffset.Now.ToUnixTimeMilliseconds();
        initialize();
        show();
        long endTime = DateTimeOffset.Now.ToUnixTimeMilliseconds();
        
        Debug.Log("time ms :"+(endTime-startTime));
        
    }

    public void initialize()
    {
        rnd = new System.Random();
        // With size 3 the 5 by 5 array keeps 19 cells inside and marks the other 6 with -1.
        Maze = new int[2*size - 1, 2*size - 1];
        
        for (int i = 0; i < 2*size - 1; i++)
        {
            for (int j = 0; j < 2*size - 1; j++)
            {
                if (Mathf.Abs(i-j) >= size)
                {
                    Maze[i,j] = -1;
                }

                else 
                {
                    Maze[i,j] = rnd.Next(NbrColor);
                }
                

            }
        }
        // Each sweep updates cells in place in fixed row order, so later cells see changes made
        // earlier in the same sweep.
        for (int k = 0; k < 400; k++)
        {
            updateMaze();
        }
    }
    
    
    // Update is called once per frame
    void Update()
    {
      
    }
    
    
    private void updateMaze()
    {
        for (int i = 0; i < 2*size - 1; i++){
            for (int j = 0; j < 2*size - 1; j++)
            {
                if (Mathf.Abs(i - j) < size)
                {
                        updateTile((i,j));

                }
            }
        }
    }

    /// <summary>
    /// Neighbors of (i, j) are (i±1, j), (i, j±1), (i+1, j+1) and (i-1, j-1). Interior cells pick
    /// one of six at random, edge cells one of two rhombi pointing inward, and corner cells the
    /// single rhombus that fits.
    /// </summary>
    private void updateTile((int, int) posTile)
    {
        if (hasBorder)
        {
            // Border cases!!!
            bool condHauteurPos = (posTile.Item2 == 2*size - 2);
            bool condLargeurPos = (posTile.Item1 == 2*size - 2);
            
            bool condBasNeg = (posTile.Item2 == 0);
            bool condLargeurNeg = (posTile.Item1 == 0);
            
            bool condDiagPos = (posTile.Item1-posTile.Item2 == size-1);
            bool condDiagNeg = (posTile.Item2-posTile.Item1 == size-1);
            
            
            if (!(condHauteurPos|condLargeurPos| condBasNeg| condLargeurNeg | condDiagPos | condDiagNeg))
            {
                // For signe = -1 and idDiag = 3: suivant = -1, signe2 = -1 and precedent = 0, so
                // e1 = (i, j-1), e2 = (i-1, j) and posTileDiag = (i-1, j-1). e1 and e2 are the two
                // cells touching both the tile and that neighbor.
                int signe = 2 * rnd.Next(2) - 1 ;
                int idDiag = rnd.Next(1, 4);
                int suivant = signe * (idDiag % 2);
                int signe2 = signe * ((idDiag - idDiag % 2) / 2);
                int precedent = suivant - signe2;
                (int, int) e1 = (posTile.Item1 + precedent, posTile.Item2 + suivant); 
                (int, int) e2 = (posTile.Item1 + signe2, posTile.Item2 + signe2 - suivant); 
                (int, int) posTileDiag = (posTile.Item1 + suivant, posTile.Item2 + signe2);
                updateCorner(posTile, e1, e2, posTileDiag);
                return;
            }
            
            // Top edge: at the top-right corner only the first rhombus fits, and at the
            // condDiagNeg corner only the second. Elsewhere a coin flip decides.
            if (condHauteurPos) // Si condHauteur True
            {
                (int, int) e1 = (posTile.Item1, posTile.Item2 - 1);
                (int, int) e2 = (posTile.Item1 - 1, posTile.Item2);
                (int, int) posTileDiag = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e12 = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e22 = (posTile.Item1 + 1, posTile.Item2);
                (int, int) posTileDiag2 = (posTile.Item1, posTile.Item2 - 1);
                
                if (condLargeurPos) {
                    updateCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                if (condDiagNeg) {
                    updateCorner(posTile, e12, e22, posTileDiag2);
                    return;
                }
                if (rnd.Next(2) == 1){
                    updateCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                updateCorner(posTile, e12, e22, posTileDiag2);
                return;

                
            }
            // Left edge: (0,0) cannot use the second rhombus, which needs (0,-1), and (0, size-1)
            // cannot use the first, which needs (0, size).
            if (condLargeurNeg)
            {
                (int, int) e1 = (posTile.Item1, posTile.Item2 + 1);
                (int, int) e2 = (posTile.Item1 + 1, posTile.Item2);
                (int, int) posTileDiag = (posTile.Item1 + 1, posTile.Item2 + 1);
                (int, int) e12 = (posTile.Item1 + 1, posTile.Item2 + 1);
                (int, int) e22 = (posTile.Item1, posTile.Item2 - 1);
                (int, int) posTileDiag2 = (posTile.Item1 + 1, posTile.Item2);
                
                if (condBasNeg){
                    updateCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                if (condDiagNeg){
                    updateCorner(posTile, e12, e22, posTileDiag2);
                    return;
                }
                if (rnd.Next(2) == 1){
                    updateCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                updateCorner(posTile, e12, e22, posTileDiag2);
                return;
            }
            

            // Edge where i-j = size-1: its end cells (size-1, 0) and (2*size-2, size-1) each have
            // exactly one rhombus inside.
            if (condDiagPos)
            {
                (int, int) e1 = (posTile.Item1 - 1, posTile.Item2);
                (int, int) e2 = (posTile.Item1 + 1, posTile.Item2 + 1);
                (int, int) posTileDiag = (posTile.Item1, posTile.Item2 + 1);
                (int, int) e12 = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e22 = (posTile.Item1, posTile.Item2 + 1);
                (int, int) posTileDiag2 = (posTile.Item1 - 1, posTile.Item2);
                
                if (condBasNeg){
                    updateCorner(posTile, e1, e2, posTileDiag);
                    return;
                }

                if (condLargeurPos)
                {
                    updateCorner(posTile, e12, e22, posTileDiag2);
                    return;
                }
                if (rnd.Next(2) == 1){
                    updateCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                updateCorner(posTile, e12, e22, posTileDiag2);
                return;
            }

            // The remaining edges reach here only for non-corner cells, since every corner matched
            // an earlier branch, so each just flips a coin.
            if (condDiagNeg)
            {
                (int, int) e1 = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e2 = (posTile.Item1 + 1, posTile.Item2);
                (int, int) posTileDiag = (posTile.Item1, posTile.Item2 - 1);
                (int, int) e12 = (posTile.Item1 + 1, posTile.Item2 + 1);
                (int, int) e22 = (posTile.Item1, posTile.Item2 - 1);
                (int, int) posTileDiag2 = (posTile.Item1 + 1, posTile.Item2);
                if (rnd.Next(2) == 1){
                    updateCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                updateCorner(posTile, e12, e22, posTileDiag2);
                return;
            }
            
           if (condLargeurPos)
            {
                (int, int) e1 = (posTile.Item1, posTile.Item2 - 1);
                (int, int) e2 = (posTile.Item1 - 1, posTile.Item2);
                (int, int) posTileDiag = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e12 = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e22 = (posTile.Item1, posTile.Item2 + 1);
                (int, int) posTileDiag2 = (posTile.Item1 - 1, posTile.Item2);
                if (rnd.Next(2) == 1){
                    updateCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                updateCorner(posTile, e12, e22, posTileDiag2);
                return;
            }

           if (condBasNeg)
           {
               (int, int) e1 = (posTile.Item1 - 1, posTile.Item2);
               (int, int) e2 = (posTile.Item1 + 1, posTile.Item2 + 1);
               (int, int) posTileDiag = (posTile.Item1, posTile.Item2 + 1);

               (int, int) e12 = (posTile.Item1, posTile.Item2 + 1);
               (int, int) e22 = (posTile.Item1 + 1, posTile.Item2);
               (int, int) posTileDiag2 = (posTile.Item1 + 1, posTile.Item2 + 1);
               if (rnd.Next(2) == 1){
                   updateCorner(posTile, e1, e2, posTileDiag);
                   return;
               }
               updateCorner(posTile, e12, e22, posTileDiag2);
                
           }
            
        }
    }
    
    /// <summary>
    /// Changes the tile only when the other three rhombus cells share one color. Adding a in
    /// 1..NbrColor-1 modulo NbrColor always gives a different value; with the default two colors
    /// the tile takes the opposite color.
    /// </summary>
    private void updateCorner((int, int) posTile, (int, int) posTileE1, (int, int) posTileE2, (int, int) posTileDiag) {

        int E1 = Maze[posTileE1.Item1, posTileE1.Item2];
        int E2 = Maze[posTileE2.Item1, posTileE2.Item2];
        int other = Maze[posTileDiag.Item1, posTileDiag.Item2];

        if (E1 == E2 && E1 == other)
        {
            int a = 1+ rnd.Next(NbrColor-1); // choix de la couleur pour satisfaire bonne répartition de mgic tile
            Maze[posTile.Item1, posTile.Item2] = (Maze[posTileDiag.Item1, posTileDiag.Item2] + a) % NbrColor;
        }
    }
    
    
    /// <summary>
    /// Preview called from Start: one casetest per inside cell, red for color 1 and blue for any
    /// other value.
    /// </summary>
    private void show()
    {
        for (int i = 0; i < 2*size-1; i++)
        {
            for (int j = 0; j < 2*size-1; j++)
            {
                if (Mathf.Abs(i-j)< size)
                {
                    GameObject o = Instantiate(casetest);
                    // Each row shifts half a cell and rows are sqrt(0.75) apart, so hex neighbors
                    // are one unit away. For example, (4, 2) maps to (3, ≈1.732).
                    float x = i - j / 2f;
                    float y = j * Mathf.Sqrt(0.75f);
                    o.transform.position = new Vector3(x, y, 0);
                    if (Maze[i,j] == 1)
                    {
                        o.GetComponent<Renderer>().material.color = Color.red;
                    }
                    else
                    {
                        o.GetComponent<Renderer>().material.color = Color.blue;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Draws edge cells with the plain prefab and interior cells with casetests[color], and adds
    /// each interior position, at z = -0.1, to the GameManager list for that color.
    /// </summary>
    public void placeTiles()
    {
        for (int i = 0; i < 2*size-1; i++)
        {
            for (int j = 0; j < 2*size-1; j++)
            {
                bool condHauteurPos = (j == 2*size - 2);
                bool condLargeurPos = (i == 2*size - 2);
                
                bool condBasNeg = (j == 0);
                bool condLargeurNeg = (i == 0);
                
                bool condDiagPos = (i-j == size-1);
                bool condDiagNeg = (j-i == size-1);
                
                
                // The hexagon test sits in both branches because the loop visits every array cell;
                // cells outside the hexagon fail both tests and get no object.
                if ((condHauteurPos|condLargeurPos| condBasNeg| condLargeurNeg | condDiagPos | condDiagNeg) && Mathf.Abs(i - j) < size)
                {
                    GameObject o = Instantiate(casetest);
                    float x = i - j / 2f;
                    float y = j * Mathf.Sqrt(0.75f);
                    o.transform.position = new Vector3(x, y, 0);
                }
                
                else if (Mathf.Abs(i - j) < size)
                {
                    if (Maze[i,j]>=0) {
                        GameObject o = Instantiate(casetests[Maze[i, j]]);
                        float x = i - j / 2f;
                        float y = j * Mathf.Sqrt(0.75f);
                        o.transform.position = new Vector3(x, y, 0);
                        
                        gameManager.freePositionsForObjectivesOrPlayers[Maze[i, j]].Add(new Vector3(x, y, -0.1f));
                        
                    }
                    else {
                        Debug.LogError("maz i,j <0");
                    }
                    

                }
            }
        }
    }
}
