/*
 * Writes the current world's terrain as a bitmap with one pixel per cell, saved beside the
 * executing assembly. Each cell's BlockType from SaveStorage.World is mapped to a color by biome
 * family, whatever the shape variant: Earth is LawnGreen, Techno White, Ruins Firebrick, Dungeon
 * MediumOrchid and Heaven Aqua. None is black, UndefinedBlock magenta and any other value blue.
 * The XNA color is turned into an opaque System.Drawing color before SetPixel, and the finished
 * bitmap is saved under the given fileName.
 */
using System.IO;
using System.Reflection;
using System.Drawing;

public static class MapImageExporter
{
    /// <summary>
    /// Save the map as an image
    /// </summary>
    public static bool SaveMapImage(string fileName)
    {
        // Path.Combine returns fileName unchanged when it is a rooted path, so an absolute
        // fileName bypasses the assembly directory.
        string saveFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);

        // Both sizes are read once; cells must hold at least width arrays of at least height
        // entries each, or the indexing below throws IndexOutOfRangeException.
        int width = SaveStorage.World.width;
        int height = SaveStorage.World.height;

        // The using block disposes the GDI+ bitmap even when SetPixel or Save throws.
        using (var map_image = new Bitmap(width, height))
        {
            // For each pixel in the new image, set the pixel's color to correspond1ing to the one in the current game.
            for (int x = 0; x < width; x++)
            {
                // y is the inner loop, so each column is filled top to bottom before x advances;
                // System.Drawing puts y = 0 at the top edge, so cells[x][0] appears on the first
                // row of the image.
                for (int y = 0; y < height; y++)
                {
                    // The terrain type is the only input to the pixel color; nothing else about
                    // the cell changes it.
                    BlockType blockType = SaveStorage.World.cells[x][y].GetTerrain();
                    Microsoft.Xna.Framework.Color pixelColor = Microsoft.Xna.Framework.Color.Black; // start out as black; might as well set the color to something so it can't fail

                    // Cases are grouped by biome and then by shape, and each biome keeps one color
                    // across every shape, so Ruins_Top_3 and Ruins_Left_1 both come out Firebrick.
                    switch (blockType)
                    {
                        // None gets black explicitly, the same color as the starting value.
                        case BlockType.None:
                            pixelColor = Microsoft.Xna.Framework.Color.Black;
                            break;

                        // The Default shape has five variants per biome; Earth maps to LawnGreen
                        // here and in every later shape group.
                        case BlockType.Earth_Default_1:
                        case BlockType.Earth_Default_2:
                        case BlockType.Earth_Default_3:
                        case BlockType.Earth_Default_4:
                        case BlockType.Earth_Default_5:
                            pixelColor = Microsoft.Xna.Framework.Color.LawnGreen;
                            break;

                        // Techno is white in every shape group, so the image cannot tell a Techno
                        // Default block from a Techno Top or Half block.
                        case BlockType.Techno_Default_1:
                        case BlockType.Techno_Default_2:
                        case BlockType.Techno_Default_3:
                        case BlockType.Techno_Default_4:
                        case BlockType.Techno_Default_5:
                            pixelColor = Microsoft.Xna.Framework.Color.White;
                            break;

                        // Ruins blocks map to Firebrick in this and every later shape group.
                        case BlockType.Ruins_Default_1:
                        case BlockType.Ruins_Default_2:
                        case BlockType.Ruins_Default_3:
                        case BlockType.Ruins_Default_4:
                        case BlockType.Ruins_Default_5:
                            pixelColor = Microsoft.Xna.Framework.Color.Firebrick;
                            break;

                        // Dungeon blocks map to MediumOrchid in this and every later shape group.
                        case BlockType.Dungeon_Default_1:
                        case BlockType.Dungeon_Default_2:
                        case BlockType.Dungeon_Default_3:
                        case BlockType.Dungeon_Default_4:
                        case BlockType.Dungeon_Default_5:
                            pixelColor = Microsoft.Xna.Framework.Color.MediumOrchid;
                            break;

                        // Heaven blocks map to Aqua in this and every later shape group.
                        case BlockType.Heaven_Default_1:
                        case BlockType.Heaven_Default_2:
                        case BlockType.Heaven_Default_3:
                        case BlockType.Heaven_Default_4:
                        case BlockType.Heaven_Default_5:
                            pixelColor = Microsoft.Xna.Framework.Color.Aqua;
                            break;

                        // The Top shape has four variants per biome and reuses the Default colors,
                        // so tops and default blocks of one biome look the same.
                        case BlockType.Earth_Top_1:
                        case BlockType.Earth_Top_2:
                        case BlockType.Earth_Top_3:
                        case BlockType.Earth_Top_4:
                            pixelColor = Microsoft.Xna.Framework.Color.LawnGreen;
                            break;

                        case BlockType.Techno_Top_1:
                        case BlockType.Techno_Top_2:
                        case BlockType.Techno_Top_3:
                        case BlockType.Techno_Top_4:
                            pixelColor = Microsoft.Xna.Framework.Color.White;
                            break;

                        case BlockType.Ruins_Top_1:
                        case BlockType.Ruins_Top_2:
                        case BlockType.Ruins_Top_3:
                        case BlockType.Ruins_Top_4:
                            pixelColor = Microsoft.Xna.Framework.Color.Firebrick;
                            break;

                        case BlockType.Dungeon_Top_1:
                        case BlockType.Dungeon_Top_2:
                        case BlockType.Dungeon_Top_3:
                        case BlockType.Dungeon_Top_4:
                            pixelColor = Microsoft.Xna.Framework.Color.MediumOrchid;
                            break;

                        case BlockType.Heaven_Top_1:
                        case BlockType.Heaven_Top_2:
                        case BlockType.Heaven_Top_3:
                        case BlockType.Heaven_Top_4:
                            pixelColor = Microsoft.Xna.Framework.Color.Aqua;
                            break;

                        // The Inside shape has four variants per biome, again with the same biome
                        // colors.
                        case BlockType.Earth_Inside_1:
                        case BlockType.Earth_Inside_2:
                        case BlockType.Earth_Inside_3:
                        case BlockType.Earth_Inside_4:
                            pixelColor = Microsoft.Xna.Framework.Color.LawnGreen;
                            break;

                        case BlockType.Techno_Inside_1:
                        case BlockType.Techno_Inside_2:
                        case BlockType.Techno_Inside_3:
                        case BlockType.Techno_Inside_4:
                            pixelColor = Microsoft.Xna.Framework.Color.White;
                            break;

                        case BlockType.Ruins_Inside_1:
                        case BlockType.Ruins_Inside_2:
                        case BlockType.Ruins_Inside_3:
                        case BlockType.Ruins_Inside_4:
                            pixelColor = Microsoft.Xna.Framework.Color.Firebrick;
                            break;

                        case BlockType.Dungeon_Inside_1:
                        case BlockType.Dungeon_Inside_2:
                        case BlockType.Dungeon_Inside_3:
                        case BlockType.Dungeon_Inside_4:
                            pixelColor = Microsoft.Xna.Framework.Color.MediumOrchid;
                            break;

                        case BlockType.Heaven_Inside_1:
                        case BlockType.Heaven_Inside_2:
                        case BlockType.Heaven_Inside_3:
                        case BlockType.Heaven_Inside_4:
                            pixelColor = Microsoft.Xna.Framework.Color.Aqua;
                            break;

                        // The Half shape has three variants per biome, colored by biome like the
                        // groups above.
                        case BlockType.Earth_Half_1:
                        case BlockType.Earth_Half_2:
                        case BlockType.Earth_Half_3:
                            pixelColor = Microsoft.Xna.Framework.Color.LawnGreen;
                            break;

                        case BlockType.Techno_Half_1:
                        case BlockType.Techno_Half_2:
                        case BlockType.Techno_Half_3:
                            pixelColor = Microsoft.Xna.Framework.Color.White;
                            break;

                        case BlockType.Ruins_Half_1:
                        case BlockType.Ruins_Half_2:
                        case BlockType.Ruins_Half_3:
                            pixelColor = Microsoft.Xna.Framework.Color.Firebrick;
                            break;

                        case BlockType.Dungeon_Half_1:
                        case BlockType.Dungeon_Half_2:
                        case BlockType.Dungeon_Half_3:
                            pixelColor = Microsoft.Xna.Framework.Color.MediumOrchid;
                            break;

                        case BlockType.Heaven_Half_1:
                        case BlockType.Heaven_Half_2:
                        case BlockType.Heaven_Half_3:
                            pixelColor = Microsoft.Xna.Framework.Color.Aqua;
                            break;

                        // The Left shape has two variants per biome, colored by biome like the
                        // groups above.
                        case BlockType.Earth_Left_1:
                        case BlockType.Earth_Left_2:
                            pixelColor = Microsoft.Xna.Framework.Color.LawnGreen;
                            break;

                        case BlockType.Techno_Left_1:
                        case BlockType.Techno_Left_2:
                            pixelColor = Microsoft.Xna.Framework.Color.White;
                            break;

                        case BlockType.Ruins_Left_1:
                        case BlockType.Ruins_Left_2:
                            pixelColor = Microsoft.Xna.Framework.Color.Firebrick;
                            break;

                        case BlockType.Dungeon_Left_1:
                        case BlockType.Dungeon_Left_2:
                            pixelColor = Microsoft.Xna.Framework.Color.MediumOrchid;
                            break;

                        case BlockType.Heaven_Left_1:
                        case BlockType.Heaven_Left_2:
                            pixelColor = Microsoft.Xna.Framework.Color.Aqua;
                            break;

                        // The Right shape has two variants per biome, colored by biome like the
                        // groups above.
                        case BlockType.Earth_Right_1:
                        case BlockType.Earth_Right_2:
                            pixelColor = Microsoft.Xna.Framework.Color.LawnGreen;
                            break;

                        case BlockType.Techno_Right_1:
                        case BlockType.Techno_Right_2:
                            pixelColor = Microsoft.Xna.Framework.Color.White;
                            break;

                        case BlockType.Ruins_Right_1:
                        case BlockType.Ruins_Right_2:
                            pixelColor = Microsoft.Xna.Framework.Color.Firebrick;
                            break;

                        case BlockType.Dungeon_Right_1:
                        case BlockType.Dungeon_Right_2:
                            pixelColor = Microsoft.Xna.Framework.Color.MediumOrchid;
                            break;

                        case BlockType.Heaven_Right_1:
                        case BlockType.Heaven_Right_2:
                            pixelColor = Microsoft.Xna.Framework.Color.Aqua;
                            break;

                        // UndefinedBlock gets magenta, a color no biome uses, so these cells stand
                        // apart from terrain in the image.
                        case BlockType.UndefinedBlock:
                            pixelColor = Microsoft.Xna.Framework.Color.Magenta;
                            break;

                        // Any BlockType not named above, including an int cast to BlockType
                        // outside the named values, is drawn blue.
                        default:
                            pixelColor = Microsoft.Xna.Framework.Color.Blue;
                            break;
                    }

                    // The three-argument FromArgb sets alpha to 255, so XNA's alpha byte is
                    // dropped and every pixel is opaque; LawnGreen, for instance, becomes A 255, R
                    // 124, G 252, B 0.
                    map_image.SetPixel(x, y, System.Drawing.Color.FromArgb(pixelColor.R, pixelColor.G, pixelColor.B));
                }
            }

            // Finally save the file; it may overwrite an existing file.
            map_image.Save(saveFilePath);
        }
        // This is reached only after Save returns normally; failures in Save or SetPixel reach the
        // caller as exceptions.
        return true;
    }
}
