/*
 * Extends an experiment with per-level and per-world tables read from CSV files in Resources. The
 * applied variation decides which numbered file set LoadData reads. The first column of each row
 * becomes the level or world key, and the remaining cells go to the subclass parsers. Lookups fall
 * back to the last row when no key matches. A table with a column count of zero is left empty, and
 * its file is never read.
 */
using System.Collections.Generic;
using FenleZa;
using SimpleJSON;
using UnityEngine;

namespace FenleZa {
    public abstract class BaseExperimentWithData<DataByLevel, DataByWorld> : BaseExperiment
        where DataByLevel : DataByLevel_Base 
        where DataByWorld : DataByWorld_Base
    {
        private const string dataByLevelFileBaseName = "dataByLevel_";
        private const string dataByWorldFileBaseName = "dataByWorld_";

        private string experimentFolder;

        /// <summary>
        /// Column counts include the key column, so 4 means the key plus three values.
        /// </summary>
        private int dataByLevelColumns;
        private int dataByWorldColumns;

        private List<DataByLevel> dataByLevelCollection;
        private List<DataByWorld> dataByWorldCollection;

        public BaseExperimentWithData(string experimentData, int experimentWeight, string experimentFolder, int dataByLevelColumns, int dataByWorldColumns) : base(experimentData, experimentWeight) {
            this.experimentFolder = experimentFolder;
            this.dataByLevelColumns = dataByLevelColumns;
            this.dataByWorldColumns = dataByWorldColumns;
        }

        protected void LoadData(int filesIndex) {
            LoadDataByLevelCollection(filesIndex);
            LoadDataByWorldCollection(filesIndex);
        }

        private void LoadDataByLevelCollection(int fileIndex) {
            dataByLevelCollection = new List<DataByLevel>();
            if (dataByLevelColumns > 0) {
                // With folder ComboExperiment and index 2, this reads
                // Experiments/ComboExperiment/dataByLevel_2.
                var dataByLevel2DArray = LoadCSV(dataByLevelFileBaseName, fileIndex, dataByLevelColumns);
                var rowCount = dataByLevel2DArray.GetLength(0);
                for (int i = 0; i < rowCount; i++) {
                    var dataByLevel = ParseDataByLevel(GetRowExcludingFirstColumn(dataByLevel2DArray, i));
                    //The cast to int is redundant but kept just to clarify it, as we know for sure the value is an int
                    dataByLevel.level = (int)int.Parse(dataByLevel2DArray[i, 0]); 
                    dataByLevelCollection.Add(dataByLevel);
                }
            }
        }

        private void LoadDataByWorldCollection(int fileIndex) {
            dataByWorldCollection = new List<DataByWorld>();
            if (dataByWorldColumns > 0) {
                var dataByWorld2DArray = LoadCSV(dataByWorldFileBaseName, fileIndex, dataByWorldColumns);
                var rowCount = dataByWorld2DArray.GetLength(0);
                for (int i = 0; i < rowCount; i++) {
                    var dataByWorld = ParseDataByWorld(GetRowExcludingFirstColumn(dataByWorld2DArray, i));
                    //The cast to int is redundant but kept just to clarify it, as we know for sure the value is an int
                    dataByWorld.world = (int)int.Parse(dataByWorld2DArray[i, 0]);
                    dataByWorldCollection.Add(dataByWorld);
                }
            }
        }

        public string[,] LoadCSV(string fileName, int fileIndex, int columns) {
            TextAsset data = LoadCSVTextAsset(fileName, fileIndex);
            // Trim drops trailing blank lines. Row 0 is a header and is skipped, and each row's
            // own Trim removes a trailing carriage return.
            string[] rows = data.text.Trim().Split('\n');

            // For the rows level,a,b,c then 1,5,10,20 then 2,6,12,25 with 4 columns, the grid is 2
            // by 4 and holds the two data rows. Cells past the column count are ignored, and a row
            // with fewer cells throws.
            string[,] grid = new string[rows.Length - 1, columns];
            for (int i = 1; i < rows.Length; i++) {
                string[] cells = rows[i].Trim().Split(',');
                for (int j = 0; j < columns; j++) {
                    grid[i - 1, j] = cells[j];
                }
            }
            return grid;
        }

        private TextAsset LoadCSVTextAsset(string fileName, int fileIndex) {
            var resourcesFolderPath = "Experiments/" + experimentFolder + "/" + fileName;
            // Appends the index directly, so index 2 loads dataByLevel_2. If that asset is absent,
            // file set 1 is loaded instead, and null is returned when both are missing.
            var loadedTextAsset = (TextAsset)Resources.Load(resourcesFolderPath + fileIndex, typeof(TextAsset));

            if (loadedTextAsset == null) {
                loadedTextAsset = (TextAsset)Resources.Load(resourcesFolderPath + "1", typeof(TextAsset));
            }

            return loadedTextAsset;
        }

        /// <summary>
        /// Strips the key column, so a row of 1,5,10,20 becomes 5,10,20.
        /// </summary>
        private string[] GetRowExcludingFirstColumn(string[,] array, int rowIndex) {
            var cols = array.GetLength(1);
            string[] row = new string[cols - 1];
            for (int i = 1; i < cols; i++) {
                row[i - 1] = array[rowIndex, i];
            }
            return row;
        }

        /// <summary>
        /// An unknown level is logged and answered with the last row loaded.
        /// </summary>
        protected DataByLevel GetDataByLevel(int level) {
            var dataByLevel = dataByLevelCollection.Find(x => x.level == level);
            if (dataByLevel != null) {
                return dataByLevel;
            } else {
                Debug.LogError("No data found for level: " + level);
                return dataByLevelCollection.Last();
            }
        }

        protected DataByLevel GetCurrentDataByLevel() {
            return GetDataByLevel(StoredDataHelper.GetCurrentLevel());
        }

        protected DataByWorld GetDataByWorldOrder(int worldOrder) {
            // World keys in the CSV start at 1 while worldOrder starts at 0, so worldOrder 0 reads
            // the row keyed 1.
            var dataByWorld =  dataByWorldCollection.Find(x => x.world == worldOrder + 1);
            if (dataByWorld != null) {
                return dataByWorld;
            } else {
                Debug.LogError("No data found for worldOrder: " + worldOrder);
                return dataByWorldCollection.Last();
            }
        }

        protected abstract DataByLevel ParseDataByLevel(string[] data);
        protected abstract DataByWorld ParseDataByWorld(string[] data);

    }

    public class DataByLevel_Base {
        public int level;
    }

    public class DataByWorld_Base {
        public int world;
    }
}
