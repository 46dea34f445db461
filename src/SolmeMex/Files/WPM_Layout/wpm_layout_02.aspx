<h2>@@@Title@@@</h2>
<img src="/images/no-image.jpg" alt="" />
<p>Write the page text here.</p>
