<h2>@@@Title@@@</h2>
<p>Write the page text here.</p>
