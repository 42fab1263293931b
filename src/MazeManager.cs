/*
 * Generates a grid of color indices and turns it into Unity tile objects, either as a rectangle
 * (mode 0) or as a hexagon (mode 1). initialize fills Maze with random colors, one per prefab in
 * the list for that mode. It then runs repeated sweeps; in each sweep every cell picks a small
 * group of nearby cells and changes color when that group matches a fixed pattern. placeTiles then
 * reads Maze, puts a border prefab on the outer ring and a color prefab everywhere else, and
 * records each colored cell's position in the GameManager's per-color lists. Start is empty, so
 * another component must call initialize before placeTiles, after setting the mode, sizes and
 * prefab lists.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Configuration is held in public or serialized fields; Maze stays a 0 by 0 array until initialize
/// replaces it.
/// </summary>
public class MazeManager : MonoBehaviour
{   
    /// <summary>
    /// Row count of the rectangle, the second Maze index. initialize subtracts ymin, so the default
    /// 16 with ymin 2 gives 14 rows.
    /// </summary>
    public int height = 16;
    /// <summary>
    /// Column count, the first Maze index. It is reduced by xmin in initialize, so 20 with xmin 5
    /// gives 15 columns.
    /// </summary>
    public int width = 20;

    /// <summary>
    /// Hexagon radius in cells. Mode 1 uses a (2*size-1) square array and keeps only cells with
    /// |i-j| &lt; size, so size 10 gives a 19 by 19 array holding 271 hex cells.
    /// </summary>
    public int size = 10;
    
    /// <summary>
    /// Color index per cell, indexed [x, y], with values from 0 to NbrColor-1. In mode 1 the two
    /// array corners outside the hexagon hold -1.
    /// </summary>
    public int[,] Maze = new int[0, 0];
    
    /// <summary>
    /// When false, updateRectTile and updateHexaTile return at once, so Maze keeps its purely
    /// random starting colors.
    /// </summary>
    public bool hasBorder = true;
    
    /// <summary>
    /// placeTiles adds to freePositionsForObjectivesOrPlayers[color] for each colored cell, so that
    /// collection needs an entry for every color index.
    /// </summary>
    [SerializeField] private GameManager gameManager;
    /// <summary>
    /// Prefab placed on the outer ring of the rectangle by placeTiles, and on every cell by show.
    /// </summary>
    public GameObject caseRecttest;
    /// <summary>
    /// Prefab placed on the six edges of the hexagon by placeTiles.
    /// </summary>
    public GameObject caseHexatest;
    /// <summary>
    /// initialize overwrites this with the Count of the prefab list for the chosen mode, so the
    /// number of colors matches the number of color prefabs.
    /// </summary>
    public int NbrColor;

    public int xmin;
    public int ymin;
    
    /// <summary>
    /// Created in initialize. Every random choice in the update and corner methods draws from it,
    /// so those methods cannot run before initialize.
    /// </summary>
    public System.Random rnd;
    
    /// <summary>
    /// Only 0 and 1 are handled; any other value leaves Maze empty and placeTiles places nothing.
    /// </summary>
    public int mode; //0: rectangular maze, 1: hexagonal maze
    
    /// <summary>
    /// Color prefabs for mode 0. The list index is the color value stored in Maze, and its Count
    /// becomes NbrColor.
    /// </summary>
    [SerializeField] public List<GameObject> casetestsRect;
    /// <summary>
    /// Color prefabs for mode 1, indexed by color value in the same way.
    /// </summary>
    [SerializeField] public List<GameObject> casetestsHexa;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Must run once before placeTiles. Calling it again subtracts xmin and ymin a second time, so
    /// width and height keep shrinking.
    /// </summary>
    public void initialize() {
        // These subtractions also run in mode 1, where width and height are not used to size the
        // grid.
        width -= xmin;
        height -= ymin;
        rnd = new System.Random();
        // Rectangular setup: every cell gets a random color in [0, NbrColor), then 40 sweeps
        // follow, each visiting every cell once in a new random order.
        if (mode==0) {
            NbrColor = casetestsRect.Count;
            Maze = new int[width, height];
            
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    Maze[i,j] = rnd.Next(NbrColor);
                }
            }
            for (int k = 0; k < 40; k++)
            {
                updateRectMaze();
            }
        }
        // Hexagonal setup in axial coordinates. The neighbors of (i, j) are (i±1, j), (i, j±1),
        // (i+1, j+1) and (i-1, j-1), and a cell is inside when |i-j| < size.
        if (mode==1) {
            NbrColor = casetestsHexa.Count;
            Maze = new int[2*size - 1, 2*size - 1];
            
            for (int i = 0; i < 2*size - 1; i++)
            {
                for (int j = 0; j < 2*size - 1; j++)
                {
                    // With size 3 the array is 5 by 5. (0,3) and (4,0) have differences of 3 and 4
                    // and become -1, while (2,4), with a difference of 2, gets a color.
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
            // 400 hex sweeps, ten times the rectangular count. These sweeps visit cells in fixed
            // row order rather than shuffled.
            for (int k = 0; k < 400; k++)
            {
                updateHexaMaze();
            }
        }
    }
    
    
    // Update is called once per frame
    void Update()
    {
      
    }
    
    
    /// <summary>
    /// Collects every coordinate, shuffles the list, then updates each cell once. Updates write
    /// into Maze immediately, so later cells in the same sweep read neighbors that may already have
    /// changed.
    /// </summary>
    private void updateRectMaze()
    {
        List<(int, int)> tiles = new List<(int, int)>(); 
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                tiles.Add((i,j));
            }
        }

        // Sorting by a random key shuffles the list; OrderBy evaluates the key once per element.
        tiles = tiles.OrderBy(x => rnd.Next()).ToList();

        for (int i = 0; i < tiles.Count; i++)
        {
            updateRectTile(tiles[i]);
        }
    }


    /// <summary>
    /// Picks one diagonal neighbor that lies inside the grid and passes the 2x2 block the two cells
    /// span to updateRectCorner. Interior cells may choose any of four diagonals, edge cells one of
    /// the two that point inward, and corner cells have a single fixed choice.
    /// </summary>
    private void updateRectTile((int, int) posTile)
    {
        if (hasBorder)
        {
            // Border cases!!!
            bool condHauteur = (posTile.Item2 == height - 1);
            bool condLargeur = (posTile.Item1 == width - 1);
            
            bool condBasNeg = (posTile.Item2 == 0);
            bool condLargeurNeg = (posTile.Item1 == 0);
            
            
            if (!(condHauteur|condLargeur| condBasNeg| condLargeurNeg))
            {
                // idDiag 0..3 maps to an x step of (idDiag%2)*2-1 and a y step of (idDiag/2)*2-1,
                // each -1 or +1. For example, idDiag 2 gives (-1, +1) and idDiag 3 gives (+1, +1).
                int idDiag = rnd.Next(4);
                (int, int) posTileDiag = (posTile.Item1 + (idDiag%2) * 2 - 1, posTile.Item2 + (idDiag/2) *2-1);

                updateRectCorner(posTile, posTileDiag);
                return;
            }

         
            // Top row (y = height-1): the diagonal must go down one row. The corner tests come
            // first because a corner cell also passes the row test, and only one diagonal stays in
            // bounds there.
            if (condHauteur) // Si condHauteur True
            {
                if (condLargeur)
                {
                    (int, int) posTileDiag = (posTile.Item1 - 1, posTile.Item2 - 1);
                    updateRectCorner(posTile, posTileDiag);
                    return;
                }
                if (condLargeurNeg)
                {
                    (int, int) posTileDiag = (posTile.Item1 + 1, posTile.Item2 - 1);
                    updateRectCorner(posTile, posTileDiag);
                    return;
                }
                
                // rnd.Next(2) gives 0 or 1, so the x step is -1 or +1 and the diagonal goes
                // down-left or down-right.
                int idDiag = rnd.Next(2);
                (int, int) posTileDiag2 = (posTile.Item1 + (idDiag%2) * 2 - 1, posTile.Item2 - 1);
                updateRectCorner(posTile, posTileDiag2);
                return;
                
            }
            // Bottom row (y = 0): the same choice mirrored, with the diagonal one row up.
            if (condBasNeg) // Si je suis sur la dernière ligne,
            {
                if (condLargeur)
                {
                    (int, int) posTileDiag = (posTile.Item1 - 1, posTile.Item2 + 1);
                    updateRectCorner(posTile, posTileDiag);
                    return;
                }
                if (condLargeurNeg)
                {
                    (int, int) posTileDiag = (posTile.Item1 + 1, posTile.Item2 + 1);
                    updateRectCorner(posTile, posTileDiag);
                    return;
                }
                
                int idDiag = rnd.Next(2);
                (int, int) posTileDiag2 = (posTile.Item1 + (idDiag%2) * 2 - 1, posTile.Item2 + 1);
                updateRectCorner(posTile, posTileDiag2);
                return;
            }

            // Right column, excluding the top and bottom rows, which returned above: the diagonal
            // goes one column left and randomly up or down.
            if (condLargeur) // Si je suis sur la dernière colonne, le voisin -- est pas dans le tableau.
            {
                int idDiag = rnd.Next(2);
                (int, int) posTileDiag2 = (posTile.Item1 - 1, posTile.Item2 + (idDiag%2) * 2 - 1);
                updateRectCorner(posTile, posTileDiag2);
                return;
            }
            
            // Left column: the diagonal goes one column right and randomly up or down.
            if (condLargeurNeg)
            {
                int idDiag = rnd.Next(2);
                (int, int) posTileDiag2 = (posTile.Item1 + 1, posTile.Item2 + (idDiag%2) * 2 - 1);
                updateRectCorner(posTile, posTileDiag2);
            }
            
        }
    }
    
    /// <summary>
    /// Works on the 2x2 block formed by posTile, its diagonal partner, E1 (partner's column, tile's
    /// row) and E2 (tile's column, partner's row). Only the tile's own cell is ever written.
    /// </summary>
    private void updateRectCorner((int, int) posTile, (int, int) posTileDiag)
    {
        // These distance and bounds checks only write to the log and do not return, so the reads
        // below still run with whatever coordinates were passed.
        if (Mathf.Abs(posTile.Item1 - posTileDiag.Item1)!=1 || (Mathf.Abs(posTile.Item2 - posTileDiag.Item2)!=1)) {
            Debug.Log("error corner not accepted" + posTile+" "+posTileDiag);
        }

        if (posTile.Item1 < 0 || 
            posTile.Item1 >= width || 
            posTile.Item2 < 0 || 
            posTile.Item2 >= height ||
            posTileDiag.Item1 < 0 || 
            posTileDiag.Item1 >= width || 
            posTileDiag.Item2 < 0 || 
            posTileDiag.Item2>= height) {
            Debug.Log("outside");
        }


        int E1 = Maze[posTileDiag.Item1,posTile.Item2];
        int E2 = Maze[posTile.Item1, posTileDiag.Item2];
        int other = Maze[posTileDiag.Item1,posTileDiag.Item2];
                
        // When the other three cells share one color, the tile gets a different one, so this block
        // is not left in a single color. Because a lies in 1..NbrColor-1, the sum never wraps back
        // to the same value: with 4 colors, other = 3 and a = 2 gives (3+2)%4 = 1.
        if (E1 == E2 && E1 == other)
        {
            int a = 1 + rnd.Next(NbrColor-1); 
            Maze[posTile.Item1, posTile.Item2] = (Maze[posTileDiag.Item1, posTileDiag.Item2] + a) % NbrColor;
        }
                
        // When the side cells match but the diagonal differs, the tile copies the side color. The
        // block then holds three cells of E1 and one other, never a two-and-two diagonal split.
        // When E1 and E2 differ, the tile keeps its color.
        if (E1 == E2 && E1 != other)
        {
            Maze[posTile.Item1, posTile.Item2] = E1;
        }
    }
    
    
    
    
    /// <summary>
    /// Updates every inside cell in row-major order without shuffling; each change is visible to
    /// the cells updated after it.
    /// </summary>
    private void updateHexaMaze()
    {
        for (int i = 0; i < 2*size - 1; i++){
            for (int j = 0; j < 2*size - 1; j++)
            {
                if (Mathf.Abs(i - j) < size)
                {
                        updateHexaTile((i,j));

                }
            }
        }
    }

    /// <summary>
    /// Chooses one of the cell's six neighbors as posTileDiag, plus e1 and e2, the two cells
    /// adjacent to both, forming a four-cell rhombus for updateHexaCorner. Cells on one of the
    /// hexagon's six edges choose between two rhombi that stay inside. At the six corners, where
    /// two edge flags hold, a nested test picks the only rhombus that fits.
    /// </summary>
    private void updateHexaTile((int, int) posTile)
    {
        if (hasBorder)
        {
            // Border cases!!!
            bool condHauteurPos = (posTile.Item2 == 2*size - 2);
            bool condLargeurPos = (posTile.Item1 == 2*size - 2);
            
            bool condBasNeg = (posTile.Item2 == 0);
            bool condLargeurNeg = (posTile.Item1 == 0);
            
            // These flags mark the two slanted edges, where |i-j| equals size-1, the last value
            // still inside the hexagon.
            bool condDiagPos = (posTile.Item1-posTile.Item2 == size-1);
            bool condDiagNeg = (posTile.Item2-posTile.Item1 == size-1);
            
            
            if (!(condHauteurPos|condLargeurPos| condBasNeg| condLargeurNeg | condDiagPos | condDiagNeg))
            {
                // signe picks one of two opposite directions and idDiag one of three, giving six
                // neighbors in all. For signe = 1 and idDiag = 1: suivant = 1, signe2 = 0 and
                // precedent = 1, so e1 = (i+1, j+1), e2 = (i, j-1) and posTileDiag = (i+1, j).
                // Both e1 and e2 touch that neighbor as well as the tile.
                int signe = 2 * rnd.Next(2) - 1 ;
                int idDiag = rnd.Next(1, 4);
                int suivant = signe * (idDiag % 2);
                int signe2 = signe * ((idDiag - idDiag % 2) / 2);
                int precedent = suivant - signe2;
                (int, int) e1 = (posTile.Item1 + precedent, posTile.Item2 + suivant); 
                (int, int) e2 = (posTile.Item1 + signe2, posTile.Item2 + signe2 - suivant); 
                (int, int) posTileDiag = (posTile.Item1 + suivant, posTile.Item2 + signe2);
                updateHexaCorner(posTile, e1, e2, posTileDiag);
                return;
            }
            
            // Top edge (j = 2*size-2): both candidate rhombi lie one row down. At the top-right
            // corner only the first fits, because e22 needs column 2*size-1. At the condDiagNeg
            // corner only the second fits, because e2 = (i-1, j) would be outside.
            if (condHauteurPos) // Si condHauteur True
            {
                (int, int) e1 = (posTile.Item1, posTile.Item2 - 1);
                (int, int) e2 = (posTile.Item1 - 1, posTile.Item2);
                (int, int) posTileDiag = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e12 = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e22 = (posTile.Item1 + 1, posTile.Item2);
                (int, int) posTileDiag2 = (posTile.Item1, posTile.Item2 - 1);
                
                if (condLargeurPos) {
                    updateHexaCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                if (condDiagNeg) {
                    updateHexaCorner(posTile, e12, e22, posTileDiag2);
                    return;
                }
                // Away from the corners, rnd.Next(2) picks either rhombus with equal odds.
                if (rnd.Next(2) == 1){
                    updateHexaCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                updateHexaCorner(posTile, e12, e22, posTileDiag2);
                return;

                
            }
            // Left edge (i = 0). At (0,0) the second rhombus would need (0,-1), so the first is
            // used. At (0, size-1) the first would need (0, size), which is outside the hexagon,
            // so the second is used.
            if (condLargeurNeg)
            {
                (int, int) e1 = (posTile.Item1, posTile.Item2 + 1);
                (int, int) e2 = (posTile.Item1 + 1, posTile.Item2);
                (int, int) posTileDiag = (posTile.Item1 + 1, posTile.Item2 + 1);
                (int, int) e12 = (posTile.Item1 + 1, posTile.Item2 + 1);
                (int, int) e22 = (posTile.Item1, posTile.Item2 - 1);
                (int, int) posTileDiag2 = (posTile.Item1 + 1, posTile.Item2);
                
                if (condBasNeg){
                    updateHexaCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                if (condDiagNeg){
                    updateHexaCorner(posTile, e12, e22, posTileDiag2);
                    return;
                }
                if (rnd.Next(2) == 1){
                    updateHexaCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                updateHexaCorner(posTile, e12, e22, posTileDiag2);
                return;
            }
            

            // Slanted edge where i-j = size-1. At (size-1, 0) the second rhombus would need row
            // -1, and at (2*size-2, size-1) the first would need column 2*size-1, so each end
            // takes the other rhombus.
            if (condDiagPos)
            {
                (int, int) e1 = (posTile.Item1 - 1, posTile.Item2);
                (int, int) e2 = (posTile.Item1 + 1, posTile.Item2 + 1);
                (int, int) posTileDiag = (posTile.Item1, posTile.Item2 + 1);
                (int, int) e12 = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e22 = (posTile.Item1, posTile.Item2 + 1);
                (int, int) posTileDiag2 = (posTile.Item1 - 1, posTile.Item2);
                
                if (condBasNeg){
                    updateHexaCorner(posTile, e1, e2, posTileDiag);
                    return;
                }

                if (condLargeurPos)
                {
                    updateHexaCorner(posTile, e12, e22, posTileDiag2);
                    return;
                }
                if (rnd.Next(2) == 1){
                    updateHexaCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                updateHexaCorner(posTile, e12, e22, posTileDiag2);
                return;
            }

            // Both corners of this edge were already taken by the top-edge and left-edge branches,
            // so only the random choice remains.
            if (condDiagNeg)
            {
                (int, int) e1 = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e2 = (posTile.Item1 + 1, posTile.Item2);
                (int, int) posTileDiag = (posTile.Item1, posTile.Item2 - 1);
                (int, int) e12 = (posTile.Item1 + 1, posTile.Item2 + 1);
                (int, int) e22 = (posTile.Item1, posTile.Item2 - 1);
                (int, int) posTileDiag2 = (posTile.Item1 + 1, posTile.Item2);
                if (rnd.Next(2) == 1){
                    updateHexaCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                updateHexaCorner(posTile, e12, e22, posTileDiag2);
                return;
            }
            
           // Right edge (i = 2*size-2). Its corners returned earlier, in the top-edge and
           // condDiagPos branches.
           if (condLargeurPos)
            {
                (int, int) e1 = (posTile.Item1, posTile.Item2 - 1);
                (int, int) e2 = (posTile.Item1 - 1, posTile.Item2);
                (int, int) posTileDiag = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e12 = (posTile.Item1 - 1, posTile.Item2 - 1);
                (int, int) e22 = (posTile.Item1, posTile.Item2 + 1);
                (int, int) posTileDiag2 = (posTile.Item1 - 1, posTile.Item2);
                if (rnd.Next(2) == 1){
                    updateHexaCorner(posTile, e1, e2, posTileDiag);
                    return;
                }
                updateHexaCorner(posTile, e12, e22, posTileDiag2);
                return;
            }

           // Bottom edge (j = 0). Corners (0,0) and (size-1,0) returned earlier, in the left-edge
           // and condDiagPos branches.
           if (condBasNeg)
           {
               (int, int) e1 = (posTile.Item1 - 1, posTile.Item2);
               (int, int) e2 = (posTile.Item1 + 1, posTile.Item2 + 1);
               (int, int) posTileDiag = (posTile.Item1, posTile.Item2 + 1);

               (int, int) e12 = (posTile.Item1, posTile.Item2 + 1);
               (int, int) e22 = (posTile.Item1 + 1, posTile.Item2);
               (int, int) posTileDiag2 = (posTile.Item1 + 1, posTile.Item2 + 1);
               if (rnd.Next(2) == 1){
                   updateHexaCorner(posTile, e1, e2, posTileDiag);
                   return;
               }
               updateHexaCorner(posTile, e12, e22, posTileDiag2);
                
           }
            
        }
    }
    
    /// <summary>
    /// Unlike updateRectCorner, this handles only the all-equal case; any other pattern leaves the
    /// tile unchanged. There is no bounds check, and updateHexaTile only passes cells inside the
    /// hexagon, so no -1 is read here.
    /// </summary>
    private void updateHexaCorner((int, int) posTile, (int, int) posTileE1, (int, int) posTileE2, (int, int) posTileDiag) {

        int E1 = Maze[posTileE1.Item1, posTileE1.Item2];
        int E2 = Maze[posTileE2.Item1, posTileE2.Item2];
        int other = Maze[posTileDiag.Item1, posTileDiag.Item2];

        if (E1 == E2 && E1 == other)
        {
            // With two colors, a is always 1, so the tile takes the opposite color of the
            // neighbor: 0 becomes 1 and 1 becomes 0.
            int a = 1+ rnd.Next(NbrColor-1); // choix de la couleur pour satisfaire bonne répartition de mgic tile
            Maze[posTile.Item1, posTile.Item2] = (Maze[posTileDiag.Item1, posTileDiag.Item2] + a) % NbrColor;
        }
    }
    
    
    /// <summary>
    /// Debug view of the rectangle: one caseRecttest per cell, blue where the color is 1 and red
    /// for any other value. With more than two colors, every color except 1 looks the same.
    /// </summary>
    private void show()
    {
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                GameObject o = Instantiate(caseRecttest);
                o.transform.position = new Vector3(i, j, 0);
                if (Maze[i,j] == 1)
                {
                    o.GetComponent<Renderer>().material.color = Color.blue;
                }
                else
                {
                    o.GetComponent<Renderer>().material.color = Color.red;
                }
            }
        }
    }
    /// <summary>
    /// Must follow initialize, since it reads Maze using the reduced width and height, or size.
    /// Each colored cell also records its position, at z = -0.1, under its color index in the
    /// GameManager.
    /// </summary>
    public void placeTiles()
    {
        if (mode==0) {
            for (int i = 0; i < width; i++)
            {
                // The first and last columns, and the first and last rows, get border tiles. With
                // 15 columns and 14 rows the colored area is 13 by 12, and the outer ring's
                // generated colors are never shown.
                if ((i == 0)||(i==width-1))
                {    
                    for (int j = 0; j < height; j++)
                    {
                        GameObject o = Instantiate(caseRecttest);
                        o.transform.position = new Vector3(i, j, 0);
                    }
                }
                else
                {
                    for (int j = 0; j < height; j++) 
                    {   
                    
                        if ((j==0)||(j==height-1))
                        {
                            GameObject o = Instantiate(caseRecttest);
                            o.transform.position = new Vector3(i, j, 0);
                        }
                        else if (Maze[i,j] >= 0){
                        
                        GameObject o = Instantiate(casetestsRect[Maze[i, j]]); // maze gives the color
                        o.transform.position =new Vector3(i, j, 0);
                        gameManager.freePositionsForObjectivesOrPlayers[Maze[i, j]].Add(new Vector3(i, j, -0.1f));
                    
                        }
                        else
                        {
                            Debug.LogError("maz i,j <0");
                        }
                    }
                }
            }
        }
        if (mode==1) {
            for (int i = 0; i < 2*size-1; i++)
            {
                for (int j = 0; j < 2*size-1; j++)
                {
                    if (Mathf.Abs(i - j) < size)
                    {
                        bool condHauteurPos = (j == 2*size - 2);
                        bool condLargeurPos = (i == 2*size - 2);
                        
                        bool condBasNeg = (j == 0);
                        bool condLargeurNeg = (i == 0);
                        
                        bool condDiagPos = (i-j == size-1);
                        bool condDiagNeg = (j-i == size-1);


                        // Cells on any of the six edges get the plain hex prefab; their generated
                        // colors are not displayed.
                        if (condHauteurPos | condLargeurPos | condBasNeg | condLargeurNeg | condDiagPos | condDiagNeg)
                        {
                            GameObject o = Instantiate(caseHexatest);
                            // Axial-to-screen conversion: each row shifts half a cell left and
                            // rows are sqrt(0.75), about 0.866, apart, so every neighbor is one
                            // unit away. For example, (3, 2) maps to x = 2, y ≈ 1.732.
                            float x = i - j / 2f;
                            float y = j * Mathf.Sqrt(0.75f);
                            o.transform.position = new Vector3(x, y, 0);
                        }

                        else if(Maze[i, j] >= 0) {
                            GameObject o = Instantiate(casetestsHexa[Maze[i, j]]); // maze gives the color
                            float x = i - j / 2f;
                            float y = j * Mathf.Sqrt(0.75f);
                            o.transform.position = new Vector3(x, y, 0);
                            
                        
                            gameManager.freePositionsForObjectivesOrPlayers[Maze[i, j]].Add(new Vector3(x, y, -0.1f));
                        
                        }
                        else
                        {
                            Debug.LogError("maz i,j <0");
                        }
                    }
                }
            }
        }
    }
}
