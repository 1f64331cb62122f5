// The slider that the Judge page wires up: an upright range input from 0 to 10 in RangeControl's
// #slider, reporting each value to the page's PassedData with two decimals and no period
// (3.50 as "350").
window.slider = function (dotNetRef) {
    var input = document.createElement("input");
    input.type = "range";
    input.min = 0;
    input.max = 10;
    input.step = 0.01;
    input.value = 5;
    input.style.writingMode = "vertical-lr";
    input.style.direction = "rtl";
    input.oninput = function () {
        dotNetRef.invokeMethodAsync("PassedData", Number(input.value).toFixed(2).replace(".", ""));
    };
    document.getElementById("slider").appendChild(input);
};
